using UnityEngine;

/// <summary>
/// 升级装饰界面
/// </summary>
public class UpgradeDecoratePanel : UIBase
{
    /// <summary>
    /// 返回按钮
    /// </summary>
    private UIButton m_btnReturn;
    /// <summary>
    /// 树按钮（滑道等待时间）
    /// </summary>
    private MainUpgradeBtn m_btnTree;
    /// <summary>
    /// 星星按钮（电梯速度）
    /// </summary>
    private MainUpgradeBtn m_btnStar;
    /// <summary>
    /// 气球按钮（排队进场时间）
    /// </summary>
    private MainUpgradeBtn m_btnBalloon;

    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnTree = transform.Find("BG1/BtnTree").GetComponent<MainUpgradeBtn>();
        m_btnTree.SetBtnCallBack(BtnTreeClik);
        m_btnStar = transform.Find("BG1/BtnStar").GetComponent<MainUpgradeBtn>();
        m_btnStar.SetBtnCallBack(BtnStarClik);
        m_btnBalloon = transform.Find("BG1/BtnBalloon").GetComponent<MainUpgradeBtn>();
        m_btnBalloon.SetBtnCallBack(BtnBalloonClik);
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
        SetBtn(m_btnTree, PlayerData.Instance.pSlidingTimeLevel, 10);
        SetBtn(m_btnStar, PlayerData.Instance.pElevatorSpeedLevel, 11);
        SetBtn(m_btnBalloon, PlayerData.Instance.pLineUpTimeLevel, 10);
    }

    /// <summary>
    /// 升级价格
    /// </summary>
    private long GetLevelMoney(int _level)
    {
        return Formula.Calculate(_level, 1000, 2, 500);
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
        if (PlayerData.Instance.pSlidingTimeLevel >= 10)
        {
            m_btnTree.ShowMaxText();
        }
        if (PlayerData.Instance.pElevatorSpeedLevel >= 11)
        {
            m_btnStar.ShowMaxText();
        }
        if (PlayerData.Instance.pLineUpTimeLevel >= 10)
        {
            m_btnBalloon.ShowMaxText();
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

    private void BtnTreeClik()
    {
        if (PayLevelMoney(PlayerData.Instance.pSlidingTimeLevel, 10))
        {
            PlayerData.Instance.pSlidingTimeLevel += 1;
            Upgraded();
        }
    }

    private void BtnStarClik()
    {
        if (PayLevelMoney(PlayerData.Instance.pElevatorSpeedLevel, 11))
        {
            PlayerData.Instance.pElevatorSpeedLevel += 1;
            Upgraded();
        }
    }

    private void BtnBalloonClik()
    {
        if (PayLevelMoney(PlayerData.Instance.pLineUpTimeLevel, 10))
        {
            PlayerData.Instance.pLineUpTimeLevel += 1;
            Upgraded();
        }
    }
}
