using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 提示界面
/// </summary>
public class TipPanel : UIBase
{
    /// <summary>
    /// 返回按钮
    /// </summary>
    private UIButton m_btnReturn;
    /// <summary>
    /// 文本
    /// </summary>
    private Text m_text;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Expects BG1/BtnReturn and BG1/Text under this panel.
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_text = transform.Find("BG1/Text").GetComponent<Text>();
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    public void ClickBtn(GameObject _obj)
    {
        // Only the return button closes the tip.
        if (m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
    }

    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="_text"></param>
    public void ShowSetText(string _text)
    {
        // Each call replaces the message and shows the panel, even when it is already open.
        m_text.text = _text;
        Show();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }

    private void Update()
    {

    }
}
