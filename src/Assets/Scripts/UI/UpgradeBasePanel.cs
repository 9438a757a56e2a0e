/*
 * Base for dialogs whose BG1 holds a return button and rows of upgrade buttons: Init hooks
 * BtnReturn to hide the panel, and subclasses fetch rows with GetUpgradeBtn and supply prices
 * through GetLevelMoney. PayLevelMoney checks and deducts in memory only, while Upgraded saves
 * PlayerData and plays the upgrade sound.
 */
using UnityEngine;

/// <summary>
/// 升级界面基类：返回按钮和一行行的升级按钮
/// </summary>
public class UpgradeBasePanel : UIBase
{
    /// <summary>
    /// 返回按钮
    /// </summary>
    private UIButton m_btnReturn;

    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
    }

    public void ClickBtn(GameObject _obj)
    {
        if (m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
    }

    /// <summary>
    /// 升级价格
    /// </summary>
    protected virtual long GetLevelMoney(int _level)
    {
        return 0;
    }

    /// <summary>
    /// 获取升级按钮并设置回调
    /// </summary>
    protected MainUpgradeBtn GetUpgradeBtn(string _name, MainUpgradeBtn.BtnCallBack _callBack)
    {
        MainUpgradeBtn btn = transform.Find("BG1/" + _name).GetComponent<MainUpgradeBtn>();
        btn.SetBtnCallBack(_callBack);
        return btn;
    }

    /// <summary>
    /// 刷新按钮的等级、进度和价格，最高等级时显示最大文本
    /// </summary>
    protected void SetBtn(MainUpgradeBtn _btn, int _level, int _maxLevel)
    {
        _btn.SetLevelText(_level + 1);
        // Level 3 of 10 shows 4 with the bar at 0.3; at level 10 the bar is full.
        _btn.SetProgress(_level / (float)_maxLevel);
        _btn.SetMoneyText(Formula.GetStringMoney(GetLevelMoney(_level)));
        if (_level >= _maxLevel)
        {
            _btn.ShowMaxText();
        }
    }

    /// <summary>
    /// 付升级的钱，最高等级或金钱不够时不付
    /// </summary>
    protected bool PayLevelMoney(int _level, int _maxLevel)
    {
        // At the top level it refuses silently; with too little money it shows the tip and deducts
        // nothing.
        if (_level >= _maxLevel)
        {
            return false;
        }
        long money = GetLevelMoney(_level);
        if (PlayerData.Instance.pMoney < money)
        {
            (UIManage.Instance.GetPanel("TipPanel") as TipPanel).ShowSetText("金钱不够！");
            return false;
        }
        PlayerData.Instance.pMoney -= money;
        return true;
    }

    /// <summary>
    /// 升级之后保存并播放音效
    /// </summary>
    protected void Upgraded()
    {
        PlayerData.Instance.Save();
        SEHAudioManager.Instance.PlayAudio("Upgrade", false, true, AudioType.Sound);
    }
}
