using UnityEngine;

/// <summary>
/// 升级排队区界面
/// </summary>
public class UpgradeTicketPanel : UIBase
{
    /// <summary>
    /// 返回按钮
    /// </summary>
    private UIButton m_btnReturn;
    /// <summary>
    /// 排队名额按钮
    /// </summary>
    private MainUpgradeBtn m_btnQueue;
    /// <summary>
    /// 队伍容量按钮
    /// </summary>
    private MainUpgradeBtn m_btnCapacity;
    /// <summary>
    /// 排队人数按钮
    /// </summary>
    private MainUpgradeBtn m_btnPeople;
    /// <summary>
    /// 排队速度按钮
    /// </summary>
    private MainUpgradeBtn m_btnSpeed;

    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnQueue = transform.Find("BG1/BtnQueue").GetComponent<MainUpgradeBtn>();
        m_btnQueue.SetBtnCallBack(BtnQueueClik);
        m_btnCapacity = transform.Find("BG1/BtnCapacity").GetComponent<MainUpgradeBtn>();
        m_btnCapacity.SetBtnCallBack(BtnCapacityClik);
        m_btnPeople = transform.Find("BG1/BtnPeople").GetComponent<MainUpgradeBtn>();
        m_btnPeople.SetBtnCallBack(BtnPeopleClik);
        m_btnSpeed = transform.Find("BG1/BtnSpeed").GetComponent<MainUpgradeBtn>();
        m_btnSpeed.SetBtnCallBack(BtnSpeedClik);
    }

    public override void Show()
    {
        base.Show();
        IsShowBtn();
    }

    public void ClickBtn(GameObject _obj)
    {
        if (m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
    }

    private void Update()
    {
        SetBtn(m_btnQueue, PlayerData.Instance.pLineUpQueueLevel, 2);
        SetBtn(m_btnCapacity, PlayerData.Instance.pLineUpCapacityLevel, 10);
        SetBtn(m_btnPeople, PlayerData.Instance.pLineUpPeopleLevel, 5);
        SetBtn(m_btnSpeed, PlayerData.Instance.pLineUpSpeedLevel, 3);
    }

    /// <summary>
    /// 升级价格
    /// </summary>
    private long GetLevelMoney(int _level)
    {
        return Formula.Calculate(_level, 300, 2, 150);
    }

    /// <summary>
    /// 刷新按钮的等级、进度和价格
    /// </summary>
    private void SetBtn(MainUpgradeBtn _btn, int _level, int _maxLevel)
    {
        _btn.SetLevelText(_level + 1);
        _btn.SetProgress(_level / (float)_maxLevel);
        _btn.SetMoneyText(Formula.GetStringMoney(GetLevelMoney(_level)));
    }

    /// <summary>
    /// 根据当前等级显示按钮
    /// </summary>
    private void IsShowBtn()
    {
        if (PlayerData.Instance.pLineUpQueueLevel >= 2)
        {
            m_btnQueue.ShowMaxText();
        }
        if (PlayerData.Instance.pLineUpCapacityLevel >= 10)
        {
            m_btnCapacity.ShowMaxText();
        }
        if (PlayerData.Instance.pLineUpPeopleLevel >= 5)
        {
            m_btnPeople.ShowMaxText();
        }
        if (PlayerData.Instance.pLineUpSpeedLevel >= 3)
        {
            m_btnSpeed.ShowMaxText();
        }
    }

    /// <summary>
    /// 付升级的钱，最高等级或金钱不够时不付
    /// </summary>
    private bool PayLevelMoney(int _level, int _maxLevel)
    {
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
    private void Upgraded()
    {
        PlayerData.Instance.Save();
        IsShowBtn();
        SEHAudioManager.Instance.PlayAudio("Upgrade", false, true, AudioType.Sound);
    }

    private void BtnQueueClik()
    {
        if (PayLevelMoney(PlayerData.Instance.pLineUpQueueLevel, 2))
        {
            PlayerData.Instance.pLineUpQueueLevel += 1;
            Upgraded();
        }
    }

    private void BtnCapacityClik()
    {
        if (PayLevelMoney(PlayerData.Instance.pLineUpCapacityLevel, 10))
        {
            PlayerData.Instance.pLineUpCapacityLevel += 1;
            Upgraded();
        }
    }

    private void BtnPeopleClik()
    {
        if (PayLevelMoney(PlayerData.Instance.pLineUpPeopleLevel, 5))
        {
            PlayerData.Instance.pLineUpPeopleLevel += 1;
            Upgraded();
        }
    }

    private void BtnSpeedClik()
    {
        if (PayLevelMoney(PlayerData.Instance.pLineUpSpeedLevel, 3))
        {
            PlayerData.Instance.pLineUpSpeedLevel += 1;
            Upgraded();
        }
    }
}
