// The prefabs that the game loads from Resources, built in code with just the children, components
// and field references that its files look up. UI places are screen points from the screen's centre
// (1080 x 1920); each clickable has its own uncovered rectangle.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Everything built here is added to Resources under the path the game later loads it from, so the
/// names and the Prefabs/UI, Prefabs/Player, Prefabs/SlidingBoard, Prefabs/Effects and Audio
/// prefixes must stay as written.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// SetParent with worldPositionStays false keeps the object in the parent's space, so the
    /// coordinates end up local; a null parent makes it a root object.
    /// </summary>
    public static GameObject Node(string _name, Transform _parent, float _x, float _y, float _z)
    {
        GameObject obj = new GameObject(_name);
        obj.transform.SetParent(_parent, false);
        obj.transform.localPosition = new Vector3(_x, _y, _z);
        return obj;
    }

    /// <summary>
    /// Width and height default to 0, giving a zero-size RectTransform that serves as a
    /// position-only anchor such as Top or ClickAccelerateParent.
    /// </summary>
    public static GameObject Ui(string _name, Transform _parent, float _x, float _y, float _width = 0, float _height = 0)
    {
        GameObject obj = new GameObject(_name, typeof(RectTransform));
        obj.transform.SetParent(_parent, false);
        obj.transform.localPosition = new Vector3(_x, _y, 0);
        ((RectTransform)obj.transform).sizeDelta = new Vector2(_width, _height);
        return obj;
    }

    /// <summary>A picture; a button when it is a raycast target.</summary>
    public static Image Picture(string _name, Transform _parent, float _x, float _y, float _width, float _height, bool _raycastTarget)
    {
        Image image = Ui(_name, _parent, _x, _y, _width, _height).AddComponent<Image>();
        // Only pictures made with raycastTarget true can be hit by the EventSystem raycast that
        // Commands.Click uses.
        image.raycastTarget = _raycastTarget;
        return image;
    }

    public static Text Label(string _name, Transform _parent, float _x, float _y, string _text)
    {
        // Labels are fixed at 200 by 60 and never raycast targets, so text placed on a button does
        // not take the hit from the button under it.
        Text text = Ui(_name, _parent, _x, _y, 200, 60).AddComponent<Text>();
        text.raycastTarget = false;
        text.text = _text;
        return text;
    }

    public static GameObject Effect(string _name, Transform _parent, float _lifeTime)
    {
        // A 200 by 200 UI node whose EffectLifeTime receives the given lifeTime.
        GameObject obj = Ui(_name, _parent, 0, 0, 200, 200);
        obj.AddComponent<EffectLifeTime>().lifeTime = _lifeTime;
        return obj;
    }

    /// <summary>An upgrade row: name, level, price or MAX, and its progress bar.</summary>
    public static MainUpgradeBtn UpgradeBtn(string _name, Transform _parent, float _x, float _y, float _width, float _height, string _title)
    {
        Transform btn = Picture(_name, _parent, _x, _y, _width, _height, true).transform;
        // Child offsets scale with the row: the title sits a quarter of the height up, the level
        // text a third of the width to the left, and money and MAX share one point a third to the
        // right.
        Label("Name", btn, 0, _height / 4, _title);
        MainUpgradeBtn upgradeBtn = btn.gameObject.AddComponent<MainUpgradeBtn>();
        upgradeBtn.m_levelText = Label("LevelText", btn, -_width / 3, -_height / 8, "1");
        upgradeBtn.m_moneyText = Label("MoneyText", btn, _width / 3, -_height / 8, "0");
        upgradeBtn.m_maxText = Label("MaxText", btn, _width / 3, -_height / 8, "MAX");
        // MAX starts hidden; UpgradeBasePanel.SetBtn shows it once the level reaches the maximum.
        upgradeBtn.m_maxText.gameObject.SetActive(false);
        // The bar is 20 narrower than the row, centred 10 above its bottom edge; for a 700 by 130
        // row that is width 680 at y -55.
        upgradeBtn.m_imageProgress = Picture("Progress", btn, 0, -_height / 2 + 10, _width - 20, 10, false);
        return upgradeBtn;
    }

    private static Transform Panel<T>(string _name) where T : UIBase
    {
        // The UIBase subclass is attached up front, since UIManage.GetPanel reads that component
        // from each loaded copy.
        GameObject panel = new GameObject(_name, typeof(RectTransform), typeof(T));
        ((RectTransform)panel.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        // The key is the path UIManage.GetPanel loads: Prefabs/UI followed by the panel name.
        Resources.Add("Prefabs/UI/" + _name, panel);
        return panel.transform;
    }

    /// <summary>A dialog's background BG1 above the middle of the screen, with its title and BtnReturn.</summary>
    private static Transform Dialog<T>(string _name, string _title) where T : UIBase
    {
        // BG1 is itself a 900 by 700 raycast target centred 300 above the middle, so a click
        // anywhere on the dialog hits it rather than what lies behind.
        Transform bg = Picture("BG1", Panel<T>(_name), 0, 300, 900, 700, true).transform;
        Label("Title", bg, 0, 300, _title);
        // Placed in BG1's top right; UpgradeBasePanel finds it by the path BG1/BtnReturn, so the
        // name must stay.
        Picture("BtnReturn", bg, 400, 300, 80, 80, true);
        return bg;
    }

    private static GameObject Prefab(string _path, GameObject _obj)
    {
        // Adds an already built object under a path and hands it back so the call can be chained.
        Resources.Add(_path, _obj);
        return _obj;
    }

    public static void Register()
    {
        Transform loading = Panel<LoadingPanel>("LoadingPanel");
        Picture("ImageProgress", loading, 0, -600, 800, 40, false);
        Label("zg", loading, 0, -500, "Loading");

        RegisterMainPanel();

        Transform bg = Dialog<UpgradeDecoratePanel>("UpgradeDecoratePanel", "装饰");
        // Rows sit 150 apart and are 130 high, leaving a 20 gap; these names are what
        // UpgradeBasePanel.GetUpgradeBtn looks up under BG1.
        UpgradeBtn("BtnTree", bg, 0, 150, 700, 130, "树");
        UpgradeBtn("BtnStar", bg, 0, 0, 700, 130, "星星");
        UpgradeBtn("BtnBalloon", bg, 0, -150, 700, 130, "气球");

        bg = Dialog<UpgradeTicketPanel>("UpgradeTicketPanel", "排队区");
        // Four rows need tighter spacing: 130 apart and 110 high, from y 180 down to -210.
        UpgradeBtn("BtnQueue", bg, 0, 180, 700, 110, "队伍");
        UpgradeBtn("BtnCapacity", bg, 0, 50, 700, 110, "容量");
        UpgradeBtn("BtnPeople", bg, 0, -80, 700, 110, "人数");
        UpgradeBtn("BtnSpeed", bg, 0, -210, 700, 110, "速度");

        bg = Dialog<SettingPanel>("SettingPanel", "设置");
        foreach (string name in new[] { "BtnMusic", "BtnSound" })
        {
            // Music goes left at x -200 and sound right at 200, each 200 square.
            Transform btn = Picture(name, bg, name == "BtnMusic" ? -200 : 200, 0, 200, 200, true).transform;
            // The two labels named 0 and 1 overlap at the button centre.
            Label("0", btn, 0, 0, name == "BtnMusic" ? "音乐关" : "音效关");
            Label("1", btn, 0, 0, name == "BtnMusic" ? "音乐开" : "音效开");
        }

        bg = Dialog<GetMoneyPanel>("GetMoneyPanel", "双倍金币5分钟");
        Label("TextTime", bg, 0, 50, "");
        Picture("Btn", bg, 0, -200, 300, 100, true);
        // Found by name so the label becomes Btn's child and not BG1's.
        Label("Text", bg.Find("Btn"), 0, 0, "领取");

        bg = Dialog<TipPanel>("TipPanel", "提示");
        // Moves this dialog's return button from the top right to the bottom centre.
        bg.Find("BtnReturn").localPosition = new Vector3(0, -200, 0);
        Label("Text", bg, 0, 100, "");

        bg = Dialog<ExitPanel>("ExitPanel", "确定退出游戏吗？");
        // Return and BtnYes sit 200 either side of centre near the bottom, return on the right.
        bg.Find("BtnReturn").localPosition = new Vector3(200, -200, 0);
        Picture("BtnYes", bg, -200, -200, 240, 100, true);

        // Full-screen panels without BG1, so their return buttons sit near the screen's own top
        // right corner, inside its 540 by 960 half extents.
        Transform panel = Panel<AdvBGPanel>("AdvBGPanel");
        Label("Text", panel, 0, 300, "广告");
        Picture("BtnReturn", panel, 450, 850, 100, 100, true);

        panel = Panel<AboutPanel>("AboutPanel");
        Label("Text", panel, 0, 300, "关于");
        Picture("BtnReturn", panel, 450, 650, 100, 100, true);

        RegisterParkPrefabs();

        // The gold effect has no parent, a lifetime of 2 and a Text child.
        Transform gold = Prefab("Prefabs/Effects/EUI_gold", Effect("EUI_gold", null, 2)).transform;
        Label("Text", gold, 0, 0, "");

        // Each clip goes in under Audio/ and its own name, the folder
        // SEHAudioManager.AdvanceResLoad loads as a whole and PlayAudio loads clip by clip.
        foreach (KeyValuePair<string, float> clip in new Dictionary<string, float> { { "BGM", 60 }, { "button", 0.2f }, { "Tap", 0.3f }, { "Upgrade", 0.5f }, { "AIdong", 0.5f } })
        {
            Resources.Add("Audio/" + clip.Key, new AudioClip(clip.Key, clip.Value));
        }
    }

    private static void RegisterMainPanel()
    {
        Transform main = Panel<MainPanel>("MainPanel");
        // Top is an empty anchor 880 above centre, so BtnSetting under it lands at screen point
        // (450, 880).
        Transform top = Ui("Top", main, 0, 880).transform;
        Label("Text", Picture("ImageMoney", top, -250, 0, 400, 80, false).transform, 0, 0, "0");
        Picture("BtnSetting", top, 450, 0, 100, 100, true);
        // Icon buttons are 140 square with their caption 90 below the icon's centre.
        Label("Text", Picture("BtnUpgradeDecorate", main, -450, 700, 140, 140, true).transform, 0, -90, "装饰");
        Label("Text", Picture("BtnUpgradeTicket", main, -450, 520, 140, 140, true).transform, 0, -90, "排队区");
        Label("Text", Picture("BtnGetMoney", main, 450, 700, 140, 140, true).transform, 0, -90, "");
        string[] names = { "Ticket", "Elevator", "Slide" };
        string[] titles = { "门票", "电梯", "滑道" };
        for (int i = 0; i < 3; i++)
        {
            // Three rows 320 wide at x -360, 0 and 360, 40 apart, along the bottom at y -800; i
            // pairs each name with its title.
            MainUpgradeBtn btn = UpgradeBtn("Btn" + names[i], main, -360 + 360 * i, -800, 320, 200, titles[i]);
            // Each upgrade row gets its own EUI_up_button effect child.
            Effect("EUI_up_button", btn.transform, 1);
            // Each ChangeEff point sits 200 above its row's centre.
            Ui("ChangeEff" + names[i] + "Point", main, -360 + 360 * i, -600);
        }
        Effect("EUI_hit_screen", main, 0.5f);
        // Same spot as BtnGetMoney but without an Image, so it adds no raycast target there.
        Ui("EUI_advertising", main, 450, 700, 160, 160);
        Transform arrows = Ui("ClickAccelerateParent", main, 0, 0).transform;
        for (int i = 0; i < 3; i++)
        {
            // Arrows at y -150, lined up with the three rows' x positions.
            Ui("EUI_arrows" + (i + 1), arrows, -360 + 360 * i, -150, 100, 100);
        }
        Effect("EUI_change", main, 1);
        Ui("WaterCoinEffParent", main, 0, 0);
    }

    private static void RegisterParkPrefabs()
    {
        foreach (string name in new[] { "LineUpPlayer", "SlidingBoardPlayer" })
        {
            // Each player prefab gets the component whose class has the prefab's name in
            // Assembly-CSharp, plus a Model child holding the Animator.
            GameObject player = Prefab("Prefabs/Player/" + name, new GameObject(name));
            player.AddComponent(Type.GetType(name + ", Assembly-CSharp"));
            Node("Model", player.transform, 0, 0, 0).AddComponent<Animator>();
        }

        GameObject elevator = Prefab("Prefabs/Player/ElevatorPlayer", new GameObject("ElevatorPlayer"));
        elevator.AddComponent<ElevatorPlayer>();
        foreach (string name in new[] { "1", "2", "3", "cj_dianti1", "cj_dianti2", "cj_dianti3" })
        {
            // Six empty child nodes, all at the elevator's origin.
            Node(name, elevator.transform, 0, 0, 0);
        }

        // 滑道：从顶上向前滑下4个点，旋转180度放在父节点下
        for (int type = 0; type < 5; type++)
        {
            // Five types times two items make ten prefabs, SlidingBoard0_0 to SlidingBoard4_1.
            for (int item = 0; item < 2; item++)
            {
                GameObject board = Prefab("Prefabs/SlidingBoard/SlidingBoard" + type + "_" + item, new GameObject("SlidingBoard" + type + "_" + item));
                SlidingBoardItem boardItem = board.AddComponent<SlidingBoardItem>();
                boardItem.m_lstPoints = new List<Transform>();
                for (int i = 0; i < 4; i++)
                {
                    // Each point drops 1.5 and moves 2 forward, so P3 ends at (0, -4.5, 6).
                    boardItem.m_lstPoints.Add(Node("P" + i, board.transform, 0, -1.5f * i, 2 * i).transform);
                }
                // Each level list holds one empty node.
                boardItem.m_levelObj1 = new List<GameObject> { Node("Level1", board.transform, 0, 0, 0) };
                boardItem.m_levelObj2 = new List<GameObject> { Node("Level2", board.transform, 0, 0, 0) };
                boardItem.m_levelObj3 = new List<GameObject> { Node("Level3", board.transform, 0, 0, 0) };
            }
        }
    }
}
