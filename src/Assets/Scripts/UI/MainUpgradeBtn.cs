/*
 * Shows one upgrade entry on the main screen: a progress fill, price, level and MAX label set in
 * the Inspector, plus a single click callback. Start adds a UIButton whose clicks are forwarded to
 * the callback set by SetBtnCallBack. Clicks arriving before a callback is set do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面升级按钮
/// </summary>
public class MainUpgradeBtn : MonoBehaviour
{
    public Image m_imageProgress;
    public Text m_moneyText;
    public Text m_levelText;
    public Text m_maxText;

    public delegate void BtnCallBack();
    /// <summary>
    /// Holds a single callback, so a later SetBtnCallBack replaces the earlier one instead of
    /// adding to it.
    /// </summary>
    private BtnCallBack m_btnCallBack;

    void Start()
    {
        gameObject.AddComponent<UIButton>().OnBindEventClick(ClickBtn);
    }

    private void ClickBtn(GameObject _obj)
    {
        if (null != m_btnCallBack)
        {
            m_btnCallBack();
        }
    }

    /// <summary>
    /// 设置按钮回调函数
    /// </summary>
    public void SetBtnCallBack(BtnCallBack _callBack)
    {
        m_btnCallBack = _callBack;
    }

    /// <summary>
    /// 设置进度
    /// </summary>
    public void SetProgress(float _value)
    {
        // Image clamps fillAmount to 0..1. MainPanel passes the fraction of the current level
        // cycle.
        m_imageProgress.fillAmount = _value;
    }

    /// <summary>
    /// 设置金钱文本
    /// </summary>
    public void SetMoneyText(int _money)
    {
        m_moneyText.text = _money.ToString();
    }

    /// <summary>
    /// 设置金钱文本
    /// </summary>
    public void SetMoneyText(string _money)
    {
        m_moneyText.text = _money;
    }

    /// <summary>
    /// 设置等级文本
    /// </summary>
    /// <param name="_level"></param>
    public void SetLevelText(int _level)
    {
        m_levelText.text = _level.ToString();
    }

    /// <summary>
    /// 显示最大文本
    /// </summary>
    public void ShowMaxText()
    {
        // Hides the price text and shows the MAX text; nothing in this class reverses that.
        m_moneyText.gameObject.SetActive(false);
        m_maxText.gameObject.SetActive(true);
    }

    private void Update()
    {

    }
}
