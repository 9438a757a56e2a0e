/*
 * Drives the main game screen. Each frame it reads the player's money and the three upgrade levels
 * (ticket, elevator, slide) and turns them into labels, progress fills and next-level prices; it
 * also shows the double-money countdown. Init has to run first, because it looks up every child
 * object and binds the button callbacks that Update and the handlers rely on. Upgrade clicks
 * arrive through MainUpgradeBtn callbacks and spend the price Update last cached in the
 * m_i...LevelMoney fields. Taps on the scene are raycast and matched by object name to speed up a
 * scene manager. WorldToUIPos and ScreenToUIPos map positions into this panel for the effects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// 主界面
/// </summary>
public class MainPanel : UIBase
{
    /// <summary>
    /// 设置按钮
    /// </summary>
    private UIButton m_btnSetting;
    /// <summary>
    /// 音乐按钮
    /// </summary>
    private UIButton m_btnMusic;
    /// <summary>
    /// 升级装饰按钮
    /// </summary>
    private UIButton m_btnUpgradeDecorate;
    /// <summary>
    /// 升级小票按钮
    /// </summary>
    private UIButton m_btnUpgradeTicket;
    /// <summary>
    /// 领取金币按钮
    /// </summary>
    private UIButton m_btnGetMoney;
    /// <summary>
    /// 小票按钮
    /// </summary>
    private MainUpgradeBtn m_btnTicket;
    /// <summary>
    /// 电梯按钮
    /// </summary>
    private MainUpgradeBtn m_btnElevator;
    /// <summary>
    /// 溜滑道按钮
    /// </summary>
    private MainUpgradeBtn m_btnSlide;
    /// <summary>
    /// 小票升级进度条
    /// </summary>
    private Image m_ticketProgress;
    /// <summary>
    /// 电梯升级进度条
    /// </summary>
    private Image m_elevatorProgress;
    /// <summary>
    /// 溜滑道升级进度条
    /// </summary>
    private Image m_slideProgress;
    /// <summary>
    /// 钱
    /// </summary>
    private Text m_moneyText;
    /// <summary>
    /// 领取金币文本
    /// </summary>
    private Text m_getMoneyText;

    /// <summary>
    /// 点击特效
    /// </summary>
    private RectTransform m_clickEffectRT;
    /// <summary>
    /// 双倍特效对象
    /// </summary>
    private GameObject m_doubleMoneyEffObj;
    /// <summary>
    /// 按钮升级一对象
    /// </summary>
    private GameObject m_upgradeEffObj1;
    /// <summary>
    /// 按钮升级二对象
    /// </summary>
    private GameObject m_upgradeEffObj2;
    /// <summary>
    /// 按钮升级三对象
    /// </summary>
    private GameObject m_upgradeEffObj3;
    /// <summary>
    /// 加速效果1
    /// </summary>
    private GameObject m_accelerateEffObj1;
    /// <summary>
    /// 加速效果2
    /// </summary>
    private GameObject m_accelerateEffObj2;
    /// <summary>
    /// 加速效果3
    /// </summary>
    private GameObject m_accelerateEffObj3;
    /// <summary>
    /// 弹出效果
    /// </summary>
    private RectTransform m_changeEffectRT;
    /// <summary>
    /// 升级小票钱
    /// </summary>
    private long m_iLineUpTicketLevelMoney = 0;
    /// <summary>
    /// 升级电梯钱
    /// </summary>
    private long m_iElevatorLevelMoney = 0;
    /// <summary>
    /// 升级溜滑道钱
    /// </summary>
    private long m_iSlidingLevelMoney = 0;

    /// <summary>
    /// Pool of coin pop-up effects used by ShowWaterCoinEff. It is created on first use and is only
    /// ever added to.
    /// </summary>
    private List<GameObject> m_lstCoinEffObjs;
    /// <summary>
    /// 角色要刷的对象父级
    /// </summary>
    private Transform m_waterCoinEffTrans;

    /// <summary>
    /// Panel-local anchor positions where the shared change effect appears after each kind of
    /// upgrade; the three ShowUpgrade methods read them.
    /// </summary>
    private RectTransform m_changeEffTicketPoint;
    private RectTransform m_changeEffElevatorPoint;
    private RectTransform m_changeEffSlidePoint;

    /// <summary>
    /// 3D相机
    /// </summary>
    private Camera m_camera3D;

    /// <summary>
    /// Resolves every child by hierarchy path, so renaming or moving one of these objects makes
    /// Find return null and the following GetComponent or gameObject access throw. Plain buttons
    /// get a UIButton added here and all route to ClickBtn. The three upgrade buttons already carry
    /// MainUpgradeBtn and each gets its own callback.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_moneyText = transform.Find("Top/ImageMoney/Text").GetComponent<Text>();
        m_btnUpgradeDecorate = transform.Find("BtnUpgradeDecorate").gameObject.AddComponent<UIButton>();
        m_btnUpgradeDecorate.OnBindEventClick(ClickBtn);
        m_btnUpgradeTicket = transform.Find("BtnUpgradeTicket").gameObject.AddComponent<UIButton>();
        m_btnUpgradeTicket.OnBindEventClick(ClickBtn);
        m_btnGetMoney = transform.Find("BtnGetMoney").gameObject.AddComponent<UIButton>();
        m_btnGetMoney.OnBindEventClick(ClickBtn);
        m_btnSetting = transform.Find("Top/BtnSetting").gameObject.AddComponent<UIButton>();
        m_btnSetting.OnBindEventClick(ClickBtn);
        m_getMoneyText = transform.Find("BtnGetMoney/Text").GetComponent<Text>();
        m_btnTicket = transform.Find("BtnTicket").GetComponent<MainUpgradeBtn>();
        m_btnTicket.SetBtnCallBack(BtnTicketClik);
        m_btnElevator = transform.Find("BtnElevator").GetComponent<MainUpgradeBtn>();
        m_btnElevator.SetBtnCallBack(BtnElevatorClik);
        m_btnSlide = transform.Find("BtnSlide").GetComponent<MainUpgradeBtn>();
        m_btnSlide.SetBtnCallBack(BtnSlideClik);

        m_clickEffectRT = transform.Find("EUI_hit_screen").GetComponent<RectTransform>();
        m_doubleMoneyEffObj = transform.Find("EUI_advertising").gameObject;
        // Effects start hidden. Later code shows them by toggling them off and then on, so each
        // show re-runs their enable logic.
        m_doubleMoneyEffObj.SetActive(false);
        // Each upgrade button has its own EUI_up_button child, so it is looked up under that
        // button rather than under the panel.
        m_upgradeEffObj1 = m_btnTicket.transform.Find("EUI_up_button").gameObject;
        m_upgradeEffObj1.SetActive(false);
        m_upgradeEffObj2 = m_btnElevator.transform.Find("EUI_up_button").gameObject;
        m_upgradeEffObj2.SetActive(false);
        m_upgradeEffObj3 = m_btnSlide.transform.Find("EUI_up_button").gameObject;
        m_upgradeEffObj3.SetActive(false);
        m_accelerateEffObj1 = transform.Find("ClickAccelerateParent/EUI_arrows1").gameObject;
        m_accelerateEffObj1.SetActive(false);
        m_accelerateEffObj2 = transform.Find("ClickAccelerateParent/EUI_arrows2").gameObject;
        m_accelerateEffObj2.SetActive(false);
        m_accelerateEffObj3 = transform.Find("ClickAccelerateParent/EUI_arrows3").gameObject;
        m_accelerateEffObj3.SetActive(false);
        m_changeEffectRT = transform.Find("EUI_change").GetComponent<RectTransform>();
        m_changeEffectRT.gameObject.SetActive(false);

        m_waterCoinEffTrans = transform.Find("WaterCoinEffParent");
        m_changeEffTicketPoint = transform.Find("ChangeEffTicketPoint").GetComponent<RectTransform>();
        m_changeEffElevatorPoint = transform.Find("ChangeEffElevatorPoint").GetComponent<RectTransform>();
        m_changeEffSlidePoint = transform.Find("ChangeEffSlidePoint").GetComponent<RectTransform>();
    }

    /// <summary>
    /// Hides any leftover click effect and switches maxed buttons to their MAX label. It then asks
    /// SystemCaller to show an ad only when IsAdvTableScreen returns 1.
    /// </summary>
    public override void Show()
    {
        base.Show();
        m_clickEffectRT.gameObject.SetActive(false);

        IsShowBtn();
        // 显示广告
        if (SingletonNoMono<SystemCaller>.Instance.IsAdvTableScreen() == 1)
        {
            SingletonNoMono<SystemCaller>.Instance.ShowAdvTableScreen("1000");
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Routes clicks from the four plain buttons by comparing the sender with each cached button
    /// object, and opens a panel by name through UIManage. A sender that matches none of them is
    /// ignored.
    /// </summary>
    public void ClickBtn(GameObject _obj)
    {
        if (m_btnSetting.gameObject == _obj)
        {
            UIManage.Instance.GetPanel("SettingPanel").Show();
        }
        else if (m_btnGetMoney.gameObject == _obj)
        {
            UIManage.Instance.GetPanel("GetMoneyPanel").Show();
        }
        else if (m_btnUpgradeDecorate.gameObject == _obj)
        {
            UIManage.Instance.GetPanel("UpgradeDecoratePanel").Show();
        }
        else if (m_btnUpgradeTicket.gameObject == _obj)
        {
            UIManage.Instance.GetPanel("UpgradeTicketPanel").Show();
        }
    }

    /// <summary>
    /// Recomputes all labels from PlayerData every frame while the panel is active, so the display
    /// follows money and level changes made anywhere without explicit refresh calls.
    /// </summary>
    private void Update()
    {
        m_moneyText.text = Formula.GetStringMoney(PlayerData.Instance.pMoney);
        //小票
        int _level = PlayerData.Instance.pLineUpTicketLevel + 1;
        // Levels are stored from 0 but shown from 1, so a stored 0 displays as 1.
        m_btnTicket.SetLevelText(_level);
        // At the cap of 90 the bar is full. Below it the bar fills in thirds and empties every 3
        // levels; for example, stored level 7 gives 7 % 3 / 3 = 0.33. The 3f divisor avoids
        // integer division.
        if (PlayerData.Instance.pLineUpTicketLevel >= 90)
        {
            m_btnTicket.SetProgress(1);
        }
        else
        {
            m_btnTicket.SetProgress((PlayerData.Instance.pLineUpTicketLevel % 3) / 3f);
        }
        // Price of the next ticket upgrade: level 0 costs 50, level 1 costs 50*1.5+20 = 95 and
        // level 2 costs 162. The value is cached because BtnTicketClik charges exactly this
        // amount.
        m_iLineUpTicketLevelMoney = Formula.Calculate(PlayerData.Instance.pLineUpTicketLevel, 50, 1.5f, 20);
        m_btnTicket.SetMoneyText(Formula.GetStringMoney(m_iLineUpTicketLevelMoney));
        //电梯
        _level = PlayerData.Instance.pElevatorLevel + 1;
        m_btnElevator.SetLevelText(_level);
        // The elevator caps at 21 and its bar cycles every 3 levels, matching the
        // every-third-level bonus in BtnElevatorClik.
        if (PlayerData.Instance.pElevatorLevel >= 21)
        {
            m_btnElevator.SetProgress(1);
        }
        else
        {
            m_btnElevator.SetProgress((PlayerData.Instance.pElevatorLevel % 3) / 3f);
        }
        // Elevator price: level 0 costs 200, level 1 costs 200*2+100 = 500 and level 2 costs 1100,
        // so the price roughly doubles per level.
        m_iElevatorLevelMoney = Formula.Calculate(PlayerData.Instance.pElevatorLevel, 200, 2, 100);
        m_btnElevator.SetMoneyText(Formula.GetStringMoney(m_iElevatorLevelMoney));
        //溜滑道
        _level = PlayerData.Instance.pSlidingLevel + 1;
        m_btnSlide.SetLevelText(_level);
        // The slide caps at 39 and its bar cycles every 4 levels, matching the capacity bonus in
        // BtnSlideClik.
        if (PlayerData.Instance.pSlidingLevel >= 39)
        {
            m_btnSlide.SetProgress(1);
        }
        else
        {
            m_btnSlide.SetProgress((PlayerData.Instance.pSlidingLevel % 4) / 4f);
        }
        // Slide price: level 0 costs 500, level 1 costs 1300 and level 2 costs 2900.
        m_iSlidingLevelMoney = Formula.Calculate(PlayerData.Instance.pSlidingLevel, 500, 2, 300);
        m_btnSlide.SetMoneyText(Formula.GetStringMoney(m_iSlidingLevelMoney));
        // 双倍效果
        float _time = RefreshUpdateData.Instance.GetDoubleMoneyTime();
        // A value of -1 hides the countdown and the double-money effect. Any other value is
        // formatted as m:ss, so 75 becomes 1:15.
        if (_time == -1)
        {
            m_getMoneyText.gameObject.SetActive(false);
            m_doubleMoneyEffObj.SetActive(false);
        }
        else
        {
            m_getMoneyText.gameObject.SetActive(true);
            m_doubleMoneyEffObj.SetActive(true);
            m_getMoneyText.text = Formula.GetStringTime(_time);
        }

        // Every left press, over UI or not, moves the click effect to the pointer and restarts it
        // before the raycast runs.
        if (Input.GetMouseButtonDown(0))
        {
            // Converts the pointer into this panel's local space so the effect lands under the
            // cursor. The Vector2 result sets z to 0.
            m_clickEffectRT.anchoredPosition3D = ScreenToUIPos(Input.mousePosition);
            m_clickEffectRT.gameObject.SetActive(false);
            m_clickEffectRT.gameObject.SetActive(true);

            PointerEventData _eventData = new PointerEventData(EventSystem.current);
            _eventData.position = Input.mousePosition;
            List<RaycastResult> results = new List<RaycastResult>();
            // RaycastAll sorts hits front to back, and only the first hit's name is checked. A UI
            // element lying in front of a collider therefore takes the hit, and no speed-up
            // happens.
            EventSystem.current.RaycastAll(_eventData, results);
            if (results.Count > 0)
            {
                switch (results[0].gameObject.name)
                {
                    // Each collider name selects one scene manager to accelerate. The delegate
                    // passed to SetAccelerate hides that area's arrow effect, and the arrow is
                    // switched on right after the call.
                    case "TicketCol":
                        SceneManage.Instance.m_lineUpManage.SetAccelerate(true, delegate ()
                        {
                            m_accelerateEffObj1.SetActive(false);
                        });
                        m_accelerateEffObj1.SetActive(true);
                        SEHAudioManager.Instance.PlayAudio("Tap", false, true, AudioType.Sound);
                        break;
                    case "ElevatorCol":
                        SceneManage.Instance.m_elevatorManage.SetAccelerate(true, delegate ()
                        {
                            m_accelerateEffObj2.SetActive(false);
                        });
                        m_accelerateEffObj2.SetActive(true);
                        SEHAudioManager.Instance.PlayAudio("Tap", false, true, AudioType.Sound);
                        break;
                    case "SlidingBoardCol":
                        SceneManage.Instance.m_slidingBoardManage.SetAccelerate(true, delegate ()
                        {
                            m_accelerateEffObj3.SetActive(false);
                        });
                        m_accelerateEffObj3.SetActive(true);
                        SEHAudioManager.Instance.PlayAudio("Tap", false, true, AudioType.Sound);
                        break;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {

        }
    }

    /// <summary>
    /// 根据当前等级显示按钮
    /// </summary>
    private void IsShowBtn()
    {
        // Only ever switches a button to its MAX label and never back. The thresholds 90, 21 and
        // 39 repeat those in Update and the click handlers, so all of them must change together.
        if (PlayerData.Instance.pLineUpTicketLevel >= 90)
        {
            m_btnTicket.ShowMaxText();
        }

        if (PlayerData.Instance.pElevatorLevel >= 21)
        {
            m_btnElevator.ShowMaxText();
        }

        if (PlayerData.Instance.pSlidingLevel >= 39)
        {
            m_btnSlide.ShowMaxText();
        }
    }

    private void BtnTicketClik()
    {
        // Maxed upgrades ignore clicks; IsShowBtn has already shown their MAX label.
        if (PlayerData.Instance.pLineUpTicketLevel >= 90)
        {
            return;
        }

        // Compares against the price cached by the last Update rather than recalculating it, so
        // the amount charged matches the price on the button.
        if (PlayerData.Instance.pMoney >= m_iLineUpTicketLevelMoney)
        {
            PlayerData.Instance.pMoney -= m_iLineUpTicketLevelMoney;
            PlayerData.Instance.pLineUpTicketLevel += 1;
            // Save runs right after both money and level change, so the two are persisted
            // together.
            PlayerData.Instance.Save();
            IsShowBtn();
            SEHAudioManager.Instance.PlayAudio("Upgrade", false, true, AudioType.Sound);

            // Toggling off and then on re-enables the button effect even when it is still active
            // from a previous upgrade.
            m_upgradeEffObj1.SetActive(false);
            m_upgradeEffObj1.SetActive(true);
            ShowUpgradeTicketEff();
        }
        else
        {
            (UIManage.Instance.GetPanel("TipPanel") as TipPanel).ShowSetText("金钱不够！");
        }
    }

    private void BtnElevatorClik()
    {
        if (PlayerData.Instance.pElevatorLevel >= 21)
        {
            return;
        }

        if (PlayerData.Instance.pMoney >= m_iElevatorLevelMoney)
        {
            PlayerData.Instance.pMoney -= m_iElevatorLevelMoney;
            PlayerData.Instance.pElevatorLevel += 1;
            // Every third level (3, 6, 9 and so on) grants one bonus. pElevatorCountLevel rises
            // until it reaches 5; after that, each bonus goes to pElevatorMannedLevel instead.
            // With the cap at 21 this happens at most seven times.
            if ((PlayerData.Instance.pElevatorLevel % 3) == 0)
            {
                //容量
                if (PlayerData.Instance.pElevatorCountLevel < 5)
                {
                    PlayerData.Instance.pElevatorCountLevel++;
                }
                else //人数
                {
                    PlayerData.Instance.pElevatorMannedLevel++;
                }
            }
            PlayerData.Instance.Save();
            IsShowBtn();
            SEHAudioManager.Instance.PlayAudio("Upgrade", false, true, AudioType.Sound);

            m_upgradeEffObj2.SetActive(false);
            m_upgradeEffObj2.SetActive(true);
            ShowUpgradeElevatorEff();
        }
        else
        {
            (UIManage.Instance.GetPanel("TipPanel") as TipPanel).ShowSetText("金钱不够！");
        }
    }

    private void BtnSlideClik()
    {
        if (PlayerData.Instance.pSlidingLevel >= 39)
        {
            return;
        }

        if (PlayerData.Instance.pMoney >= m_iSlidingLevelMoney)
        {
            PlayerData.Instance.pMoney -= m_iSlidingLevelMoney;
            PlayerData.Instance.pSlidingLevel += 1;
            // The scene's sliding board receives the new level immediately, before the capacity
            // bonus and Save.
            SceneManage.Instance.m_slidingBoardManage.ChangeSlidingBoardLevel(PlayerData.Instance.pSlidingLevel);

            // Every fourth level (4, 8 and so on up to 36) adds one pSlidingCapacityLevel, clamped
            // at 14; under the cap of 39 that is at most nine increments.
            if ((PlayerData.Instance.pSlidingLevel % 4) == 0)
            {
                PlayerData.Instance.pSlidingCapacityLevel++;
                if (PlayerData.Instance.pSlidingCapacityLevel >= 14)
                    PlayerData.Instance.pSlidingCapacityLevel = 14;
            }
            PlayerData.Instance.Save();
            IsShowBtn();
            SEHAudioManager.Instance.PlayAudio("Upgrade", false, true, AudioType.Sound);

            m_upgradeEffObj3.SetActive(false);
            m_upgradeEffObj3.SetActive(true);
            ShowUpgradeSlideEff();
        }
        else
        {
            (UIManage.Instance.GetPanel("TipPanel") as TipPanel).ShowSetText("金钱不够！");
        }
    }

    /// <summary>
    /// 在世界坐标位置显示弹出效果
    /// </summary>
    public void ShowChangeEff(Vector3 _pos3D)
    {
        // Maps a world position into this panel's space, then toggles the shared change effect to
        // restart it there. The upgrade variants below reuse the same object, so a newer call
        // moves any effect that is still playing.
        m_changeEffectRT.anchoredPosition3D = WorldToUIPos(_pos3D);
        m_changeEffectRT.gameObject.SetActive(false);
        m_changeEffectRT.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示小票升级效果
    /// </summary>
    public void ShowUpgradeTicketEff()
    {
        // Uses a fixed panel-space anchor, so no world conversion is needed.
        m_changeEffectRT.anchoredPosition3D = m_changeEffTicketPoint.anchoredPosition3D;
        m_changeEffectRT.gameObject.SetActive(false);
        m_changeEffectRT.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示电梯升级效果
    /// </summary>
    public void ShowUpgradeElevatorEff()
    {
        m_changeEffectRT.anchoredPosition3D = m_changeEffElevatorPoint.anchoredPosition3D;
        m_changeEffectRT.gameObject.SetActive(false);
        m_changeEffectRT.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示溜滑道升级效果
    /// </summary>
    public void ShowUpgradeSlideEff()
    {
        m_changeEffectRT.anchoredPosition3D = m_changeEffSlidePoint.anchoredPosition3D;
        m_changeEffectRT.gameObject.SetActive(false);
        m_changeEffectRT.gameObject.SetActive(true);
    }

    public void ShowWaterCoinEff(Vector3 _pos,string _coin)
    {
        // The list is created on first use, so the pool costs nothing until a coin effect is
        // needed.
        if (null == m_lstCoinEffObjs)
        {
            m_lstCoinEffObjs = new List<GameObject>();
        }

        GameObject _obj = null;
        // Reuses the first inactive entry. An entry becomes free again only when something
        // deactivates it, and nothing in this class does that.
        for (int i = 0; i < m_lstCoinEffObjs.Count; i++)
        {
            if (!m_lstCoinEffObjs[i].activeSelf)
            {
                _obj = m_lstCoinEffObjs[i];
                break;
            }
        }

        if (null == _obj)
        {
            // A new effect is loaded from Resources and parented under WaterCoinEffParent. Its
            // scale is reset to one because SetParent keeps world scale by default.
            _obj = Instantiate(Resources.Load("Prefabs/Effects/EUI_gold")) as GameObject;
            _obj.transform.SetParent(m_waterCoinEffTrans);
            _obj.transform.localScale = Vector3.one;
            m_lstCoinEffObjs.Add(_obj);
        }
        _obj.SetActive(true);
        // _pos is a world position and is converted through WorldToUIPos. The label shows the coin
        // string with a leading plus sign.
        _obj.GetComponent<RectTransform>().anchoredPosition3D = WorldToUIPos(_pos);
        _obj.transform.Find("Text").GetComponent<Text>().text = "+" + _coin;
    }

    /// <summary>
    /// 世界坐标转UI坐标
    /// </summary>
    private Vector2 WorldToUIPos(Vector3 _worldPos)
    {
        // The 3D camera is found by path on first use and then cached. GameObject.Find only finds
        // active objects, so the camera object must be active at that moment.
        if (null == m_camera3D)
        {
            m_camera3D = GameObject.Find("Camera/CameraFollow").GetComponent<Camera>();
        }
        // Converts the world point to screen pixels with the 3D camera, then converts those pixels
        // to this panel's local rectangle with the UI camera from UIManage.
        Vector2 _screenPos = m_camera3D.WorldToScreenPoint(_worldPos);
        Vector2 _pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), _screenPos, UIManage.Instance.pCamera2D, out _pos);
        return _pos;
    }

    /// <summary>
    /// 屏幕坐标转UI坐标
    /// </summary>
    private Vector2 ScreenToUIPos(Vector3 _screenPos)
    {
        Vector2 _pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), _screenPos, UIManage.Instance.pCamera2D, out _pos);
        return _pos;
    }

    /// <summary>
    /// 检测鼠标是否有点击到UI
    /// </summary>
    private bool IsPointerOverUIObject(Vector3 _pos)
    {
        // Returns true when the EventSystem reports at least one hit at the given screen point,
        // whatever object was hit.
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(_pos.x, _pos.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }
}
