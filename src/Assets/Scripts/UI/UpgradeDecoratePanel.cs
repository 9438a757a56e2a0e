/// <summary>
/// 升级装饰界面
/// </summary>
public class UpgradeDecoratePanel : UpgradeBasePanel
{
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
        // The base panel is initialised first, then the three buttons are looked up by these names
        // and each is given its click handler.
        base.Init();
        m_btnTree = GetUpgradeBtn("BtnTree", BtnTreeClik);
        m_btnStar = GetUpgradeBtn("BtnStar", BtnStarClik);
        m_btnBalloon = GetUpgradeBtn("BtnBalloon", BtnBalloonClik);
    }

    protected override long GetLevelMoney(int _level)
    {
        // Overrides the base panel's price per level with this panel's own constants; the ticket
        // panel passes 300, 2, 150 to the same Formula.Calculate instead.
        return Formula.Calculate(_level, 1000, 2, 500);
    }

    private void Update()
    {
        // Each number passed here (10, 11, 10) is passed again by the matching click handler to
        // PayLevelMoney, so change both together.
        SetBtn(m_btnTree, PlayerData.Instance.pSlidingTimeLevel, 10);
        SetBtn(m_btnStar, PlayerData.Instance.pElevatorSpeedLevel, 11);
        SetBtn(m_btnBalloon, PlayerData.Instance.pLineUpTimeLevel, 10);
    }

    private void BtnTreeClik()
    {
        if (PayLevelMoney(PlayerData.Instance.pSlidingTimeLevel, 10))
        {
            // The level is raised only after PayLevelMoney has returned true, and before Upgraded,
            // so Upgraded runs with the new level already stored.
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
