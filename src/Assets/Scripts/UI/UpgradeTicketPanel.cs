/// <summary>
/// 升级排队区界面
/// </summary>
public class UpgradeTicketPanel : UpgradeBasePanel
{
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
        // The base panel is set up before the four buttons are found by name and bound to their
        // click handlers.
        base.Init();
        m_btnQueue = GetUpgradeBtn("BtnQueue", BtnQueueClik);
        m_btnCapacity = GetUpgradeBtn("BtnCapacity", BtnCapacityClik);
        m_btnPeople = GetUpgradeBtn("BtnPeople", BtnPeopleClik);
        m_btnSpeed = GetUpgradeBtn("BtnSpeed", BtnSpeedClik);
    }

    protected override long GetLevelMoney(int _level)
    {
        // These constants differ from the decorate panel's 1000, 2, 500 but go to the same
        // Formula.Calculate.
        return Formula.Calculate(_level, 300, 2, 150);
    }

    private void Update()
    {
        // Each number here (2, 10, 5, 3) is passed again by that button's click handler to
        // PayLevelMoney, so keep every pair equal when changing one.
        SetBtn(m_btnQueue, PlayerData.Instance.pLineUpQueueLevel, 2);
        SetBtn(m_btnCapacity, PlayerData.Instance.pLineUpCapacityLevel, 10);
        SetBtn(m_btnPeople, PlayerData.Instance.pLineUpPeopleLevel, 5);
        SetBtn(m_btnSpeed, PlayerData.Instance.pLineUpSpeedLevel, 3);
    }

    private void BtnQueueClik()
    {
        if (PayLevelMoney(PlayerData.Instance.pLineUpQueueLevel, 2))
        {
            // The level goes up only after a successful payment, and Upgraded runs after it; the
            // other three handlers keep the same order with their own level.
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
