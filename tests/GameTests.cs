using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the game does, played through the host's commands on the one started game.
/// </summary>
[Collection("Game")]
public class GameTests
{
    private readonly GameFixture m_fixture;

    public GameTests(GameFixture _fixture)
    {
        m_fixture = _fixture;
    }

    private static string Run(params string[] _lines)
    {
        return GameFixture.Run(_lines);
    }

    private static string TextAt(string _path)
    {
        return GameObject.Find(_path).GetComponent<Text>().text;
    }

    private static bool IsShown(string _path)
    {
        return GameObject.Find(_path) != null;
    }

    /// <summary>What one visitor's landing earns now.</summary>
    private static long LandingMoney()
    {
        long money = Formula.Calculate(PlayerData.Instance.pLineUpTicketLevel / 3, 10, 1.2f, 3);
        return RefreshUpdateData.Instance.IsDoubleMoney() ? money * 2 : money;
    }

    private static List<GameObject> Roots(string _name)
    {
        return EngineLoop.LiveObjects().FindAll(obj => obj.name == _name);
    }

    /// <summary>Buys with enough money; true when the price (give or take a landing's earnings) went.</summary>
    private static bool Buys(string _button, long _price)
    {
        long money = _price + 1000000;
        PlayerData.Instance.pMoney = money;
        Run("click " + _button);
        long spent = money - PlayerData.Instance.pMoney;
        return spent >= _price - 1000 && spent <= _price;
    }

    [Fact]
    public void StartShowsTheMainScreenWithMusicOnANewSave()
    {
        string show = m_fixture.m_strStartShow;
        Assert.Contains("panels: MainPanel\n", show);
        Assert.Contains("playing: BGM\n", show);
        Assert.Contains("UIManage/MainPanel/Top/ImageMoney/Text: 0\n", show);
        Assert.Contains("GameUI/TicketCol/LineUpText: 0/5\n", show);
        Assert.Contains("GameUI/SlidingBoardCol/SlidingBoardText: 0/2\n", show);
        Assert.Equal(1, PlayerData.Instance.pLogin);
    }

    [Fact]
    public void TheParkEarnsForEachLandingAndVisitorsLeave()
    {
        HashSet<string> queueTexts = new HashSet<string>();
        HashSet<string> slideTexts = new HashSet<string>();
        int landings = 0;
        for (float time = 0; time < 40; time += Time.deltaTime)
        {
            long money = PlayerData.Instance.pMoney;
            long landingMoney = LandingMoney();
            EngineLoop.Frame();
            queueTexts.Add(TextAt("GameUI/TicketCol/LineUpText"));
            slideTexts.Add(TextAt("GameUI/SlidingBoardCol/SlidingBoardText"));
            if (PlayerData.Instance.pMoney != money)
            {
                Assert.Equal(landingMoney, PlayerData.Instance.pMoney - money);
                Assert.Contains("WaterCoinEffParent/EUI_gold(Clone)/Text: +" + Formula.GetStringMoney(landingMoney), Run("show UIManage/MainPanel/WaterCoinEffParent"));
                landings++;
            }
        }
        Assert.True(landings > 0);
        Assert.True(queueTexts.Count > 1 && slideTexts.Count > 1);
        List<GameObject> swimmers = Roots("SlidingBoardPlayer(Clone)");
        Assert.True(GameFixture.WaitUntil(() => swimmers.TrueForAll(swimmer => swimmer == null), 30));
    }

    [Fact]
    public void AVisitorOnALongWalkToTheEntranceEntersOnce()
    {
        LineUpManage queue = SceneManage.Instance.m_lineUpManage.m_lineUpManage[0];
        Vector3 entrance = queue.m_endPoint1.position;
        queue.m_endPoint1.position = entrance + new Vector3(0, 0, -200);
        HashSet<LineUpPlayer> entered = new HashSet<LineUpPlayer>();
        int entries = 0;
        for (float time = 0; time < 40; time += Time.deltaTime)
        {
            float progress = queue.GetEndTimeProgress();
            EngineLoop.Frame();
            entries += queue.GetEndTimeProgress() < progress ? 1 : 0;
            foreach (GameObject walker in Roots("LineUpPlayer(Clone)"))
            {
                LineUpPlayer player = walker.GetComponent<LineUpPlayer>();
                if (player.pEndStatus && Math.Abs(walker.transform.position.x - entrance.x) < 0.1f)
                {
                    entered.Add(player);
                }
            }
        }
        queue.m_endPoint1.position = entrance;
        Assert.True(entries > 0);
        Assert.Equal(entered.Count, entries);
    }

    [Fact]
    public void MainUpgradesRaiseLevelsRefuseAtTheTopAndTellWhenMoneyIsShort()
    {
        PlayerData data = PlayerData.Instance;
        int ticket = data.pLineUpTicketLevel;
        Assert.True(Buys("UIManage/MainPanel/BtnTicket", Formula.Calculate(ticket, 50, 1.5f, 20)));
        Assert.Equal((ticket + 2).ToString(), TextAt("UIManage/MainPanel/BtnTicket/LevelText"));

        data.pElevatorLevel = 2;
        data.pElevatorCountLevel = 0;
        data.pElevatorMannedLevel = 0;
        Assert.True(Buys("UIManage/MainPanel/BtnElevator", Formula.Calculate(2, 200, 2, 100)));
        Assert.Equal(1, data.pElevatorCountLevel);
        data.pElevatorLevel = 14;
        data.pElevatorCountLevel = 5;
        Assert.True(Buys("UIManage/MainPanel/BtnElevator", Formula.Calculate(14, 200, 2, 100)));
        Assert.Equal(1, data.pElevatorMannedLevel);
        Run("wait 6");
        Assert.Equal(8, Roots("ElevatorPlayer(Clone)").Count);

        data.pSlidingLevel = 3;
        data.pSlidingCapacityLevel = 0;
        Assert.True(Buys("UIManage/MainPanel/BtnSlide", Formula.Calculate(3, 500, 2, 300)));
        Assert.Equal(1, data.pSlidingCapacityLevel);
        Assert.Contains("/3", Run("wait 0.1", "show GameUI/SlidingBoardCol/SlidingBoardText"));
        Assert.Equal(2, GameObject.Find("Slide/SlidingBoardParent").transform.childCount);
        data.pSlidingLevel = 7;
        Assert.True(Buys("UIManage/MainPanel/BtnSlide", Formula.Calculate(7, 500, 2, 300)));
        Transform boards = GameObject.Find("Slide/SlidingBoardParent").transform;
        Assert.Equal("1 SlidingBoard1_0(Clone)", boards.childCount + " " + boards.GetChild(0).name);

        data.pLineUpTicketLevel = 89;
        Assert.True(Buys("UIManage/MainPanel/BtnTicket", Formula.Calculate(89, 50, 1.5f, 20)));
        Assert.True(IsShown("UIManage/MainPanel/BtnTicket/MaxText"));
        Assert.True(Buys("UIManage/MainPanel/BtnTicket", 0));
        Assert.Equal(90, data.pLineUpTicketLevel);

        data.pMoney = 0;
        Run("click UIManage/MainPanel/BtnElevator");
        Assert.Equal("金钱不够！", TextAt("UIManage/TipPanel/BG1/Text"));
        Assert.Equal(15, data.pElevatorLevel);
        Run("click UIManage/TipPanel/BG1/BtnReturn");
        Assert.False(IsShown("UIManage/TipPanel"));
    }

    [Fact]
    public void TappingAPartRunsItAtDoubleSpeedForThreeSeconds()
    {
        Func<float> elevatorStep = delegate ()
        {
            List<GameObject> cabins = Roots("ElevatorPlayer(Clone)");
            List<Vector3> positions = cabins.ConvertAll(cabin => cabin.transform.position);
            EngineLoop.Frame();
            float step = 0;
            for (int i = 0; i < cabins.Count; i++)
            {
                float distance = Vector3.Distance(positions[i], cabins[i].transform.position);
                step = distance < 1 ? Math.Max(step, distance) : step;
            }
            return step;
        };
        Assert.Equal("click GameUI/TicketCol -> GameUI/TicketCol\n", Run("click GameUI/TicketCol"));
        Assert.True(SceneManage.Instance.m_lineUpManage.IsAccelerate());
        Run("click GameUI/ElevatorCol", "click GameUI/SlidingBoardCol");
        float fast = elevatorStep();
        for (int i = 1; i <= 3; i++)
        {
            Assert.True(IsShown("UIManage/MainPanel/ClickAccelerateParent/EUI_arrows" + i));
        }
        Run("wait 3");
        Assert.False(SceneManage.Instance.m_lineUpManage.IsAccelerate());
        Assert.Equal(fast / 2, elevatorStep(), 3);
        Assert.Equal("UIManage/MainPanel/ClickAccelerateParent\n", Run("show UIManage/MainPanel/ClickAccelerateParent"));
    }

    [Fact]
    public void GetMoneyPanelGivesFiveMinutesOfDoubleMoney()
    {
        Run("click UIManage/MainPanel/BtnGetMoney", "wait 0.1");
        Assert.True(IsShown("UIManage/GetMoneyPanel/BG1/Btn"));
        Run("click UIManage/GetMoneyPanel/BG1/Btn", "wait 1");
        Assert.False(IsShown("UIManage/GetMoneyPanel"));
        Assert.True(RefreshUpdateData.Instance.IsDoubleMoney());
        Assert.Equal("4:58", TextAt("UIManage/MainPanel/BtnGetMoney/Text"));
        Assert.True(IsShown("UIManage/MainPanel/EUI_advertising"));
        Run("click UIManage/MainPanel/BtnGetMoney", "wait 0.1");
        Assert.Equal(TextAt("UIManage/MainPanel/BtnGetMoney/Text"), TextAt("UIManage/GetMoneyPanel/BG1/TextTime"));
        Assert.False(IsShown("UIManage/GetMoneyPanel/BG1/Btn"));
        Run("click UIManage/GetMoneyPanel/BG1/BtnReturn");

        long money = PlayerData.Instance.pMoney;
        long single = Formula.Calculate(PlayerData.Instance.pLineUpTicketLevel / 3, 10, 1.2f, 3);
        Assert.True(GameFixture.WaitUntil(() => PlayerData.Instance.pMoney != money, 60));
        Assert.Equal(2 * single, PlayerData.Instance.pMoney - money);

        Run("wait 300");
        Assert.False(RefreshUpdateData.Instance.IsDoubleMoney());
        Assert.False(IsShown("UIManage/MainPanel/BtnGetMoney/Text"));
        Assert.False(IsShown("UIManage/MainPanel/EUI_advertising"));
    }

    [Fact]
    public void SettingsTurnMusicAndSoundOffAndOnAndSaveThem()
    {
        Run("click UIManage/MainPanel/Top/BtnSetting", "click UIManage/SettingPanel/BG1/BtnMusic");
        Assert.False(SEHAudioManager.Instance.IsAudioPlaying("BGM"));
        Assert.True(IsShown("UIManage/SettingPanel/BG1/BtnMusic/0"));
        PlayerData saved = new PlayerData();
        saved.Load();
        Assert.Equal(0, saved.pMusic);
        Run("click UIManage/SettingPanel/BG1/BtnMusic");
        Assert.True(SEHAudioManager.Instance.IsAudioPlaying("BGM"));

        Run("click UIManage/SettingPanel/BG1/BtnSound", "wait 1", "click UIManage/MainPanel/Top/BtnSetting");
        Assert.False(SEHAudioManager.Instance.IsAudioPlaying("button"));
        saved.Load();
        Assert.Equal(0, saved.pSound);
        Run("click UIManage/SettingPanel/BG1/BtnSound");
        Assert.True(SEHAudioManager.Instance.IsAudioPlaying("button"));
        Run("click UIManage/SettingPanel/BG1/BtnReturn");
        Assert.False(IsShown("UIManage/SettingPanel"));
    }

    [Fact]
    public void DecoratePanelBuysTreesStarsAndBalloonsThatShowInThePark()
    {
        PlayerData data = PlayerData.Instance;
        Image progress = GameObject.Find("GameUI/SlidingBoardCol/SlidingBoardProgress").GetComponent<Image>();
        Func<float> slideStep = delegate ()
        {
            float before = progress.fillAmount;
            EngineLoop.Frame();
            return progress.fillAmount > before ? progress.fillAmount - before : 0;
        };
        int tree = data.pSlidingTimeLevel;
        float slowStep = Math.Max(slideStep(), slideStep());
        Run("click UIManage/MainPanel/BtnUpgradeDecorate");
        Assert.True(Buys("UIManage/UpgradeDecoratePanel/BG1/BtnTree", Formula.Calculate(tree, 1000, 2, 500)));
        Assert.Equal(tree + 1, data.pSlidingTimeLevel);
        Run("wait 0.1");
        Assert.True(IsShown("Decorate/Tree" + tree));
        Assert.True(Math.Max(slideStep(), slideStep()) > slowStep);

        int star = data.pElevatorSpeedLevel;
        data.pMoney = 0;
        Run("click UIManage/UpgradeDecoratePanel/BG1/BtnStar");
        Assert.Equal("金钱不够！", TextAt("UIManage/TipPanel/BG1/Text"));
        Assert.Equal(star, data.pElevatorSpeedLevel);
        Run("click UIManage/TipPanel/BG1/BtnReturn");

        data.pLineUpTimeLevel = 10;
        Assert.True(Buys("UIManage/UpgradeDecoratePanel/BG1/BtnBalloon", 0));
        Assert.True(IsShown("UIManage/UpgradeDecoratePanel/BG1/BtnBalloon/MaxText"));
        Run("click UIManage/UpgradeDecoratePanel/BG1/BtnReturn");
        data.pLineUpTimeLevel = 0;
    }

    [Fact]
    public void TicketPanelOpensTheNextQueueThatFillsWithWalkers()
    {
        PlayerData data = PlayerData.Instance;
        int queue = data.pLineUpQueueLevel + 1;
        Run("click UIManage/MainPanel/BtnUpgradeTicket");
        Assert.True(Buys("UIManage/UpgradeTicketPanel/BG1/BtnQueue", Formula.Calculate(queue - 1, 300, 2, 150)));
        Run("wait 5");
        Assert.True(IsShown("LineUp/Queue" + queue));
        Assert.False(IsShown("LineUp/Barrier" + queue));
        float x = GameObject.Find("LineUp/Queue" + queue).transform.position.x;
        Assert.Equal(4 + data.pLineUpPeopleLevel, Roots("LineUpPlayer(Clone)").FindAll(walker => Math.Abs(walker.transform.position.x - x) < 0.1f).Count);

        data.pMoney = 0;
        Run("click UIManage/UpgradeTicketPanel/BG1/BtnCapacity");
        Assert.Equal("金钱不够！", TextAt("UIManage/TipPanel/BG1/Text"));
        Run("click UIManage/TipPanel/BG1/BtnReturn");
        data.pLineUpSpeedLevel = 3;
        Assert.True(Buys("UIManage/UpgradeTicketPanel/BG1/BtnSpeed", 0));
        Assert.Equal(3, data.pLineUpSpeedLevel);
        Run("click UIManage/UpgradeTicketPanel/BG1/BtnReturn");
        Assert.False(IsShown("UIManage/UpgradeTicketPanel"));
    }

    [Fact]
    public void EscapeOpensTheExitPanelAndReturnClosesIt()
    {
        Run("key Escape");
        Assert.True(IsShown("UIManage/ExitPanel/BG1/BtnYes"));
        Run("click UIManage/ExitPanel/BG1/BtnReturn");
        Assert.False(IsShown("UIManage/ExitPanel"));
    }

    [Fact]
    public void PlatformMessagesGrantDoubleMoneyShowTheAdBackgroundAndCheckGifts()
    {
        Run("send UICommunicator ADCallBack 1002");
        Assert.True(IsShown("UIManage/AdvBGPanel"));
        Run("send UICommunicator ADCallBack 1003");
        Assert.False(IsShown("UIManage/AdvBGPanel"));
        Run("send UICommunicator ADCallBack 1002", "click UIManage/AdvBGPanel/BtnReturn");
        Assert.False(IsShown("UIManage/AdvBGPanel"));

        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        Run("send UICommunicator ActivityGift 1000:5", "send UICommunicator ActivityGift abc", "send UICommunicator ActivityGift 1000:x");
        Console.SetError(error);
        Assert.Equal("", log.ToString());

        Run("send UICommunicator ADCallBack 1000");
        Assert.True(RefreshUpdateData.Instance.IsDoubleMoney());
        Run("wait 300");
        Assert.False(RefreshUpdateData.Instance.IsDoubleMoney());
    }

    [Fact]
    public void FocusMutesAndUnmutesAllAudio()
    {
        string muted = Regex.Match(Run("focus false", "show"), "playing: (.*)\n").Groups[1].Value;
        Assert.Matches("^BGM \\(muted\\)(, \\w+ \\(muted\\))*$", muted);
        Assert.Contains("playing: BGM\n", Run("focus true", "wait 1", "show"));
    }

    [Fact]
    public void KeyJOpensTheNextQueue()
    {
        int queue = PlayerData.Instance.pLineUpQueueLevel + 1;
        Run("key J", "wait 0.1");
        Assert.Equal(queue, PlayerData.Instance.pLineUpQueueLevel);
        Assert.True(IsShown("LineUp/Queue" + queue));
    }

    [Fact]
    public void AboutPanelReturnClosesIt()
    {
        UIManage.Instance.GetPanel("AboutPanel").Show();
        Assert.True(IsShown("UIManage/AboutPanel"));
        Run("click UIManage/AboutPanel/BtnReturn");
        Assert.False(IsShown("UIManage/AboutPanel"));
    }

    [Fact]
    public void ChangePosPutsGroundAndEndAtTheLevelsPlaces()
    {
        DontDestoryScene.Instance.ChangePos(3);
        Vector3 ground = DontDestoryScene.Instance.m_groundObj.transform.position;
        Vector3 end = DontDestoryScene.Instance.m_endObj.transform.position;
        Assert.Equal((6f, -193f, 184f), (ground.x, ground.y, ground.z));
        Assert.Equal((-292.4f, -182.6f, -163.5f), (end.x, end.y, end.z));
        Assert.Equal(30.8f, DontDestoryScene.Instance.m_endObj.transform.eulerAngles.y, 3);
    }
}
