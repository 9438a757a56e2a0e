/*
 * Shows a progress bar while GameScene loads asynchronously and, optionally, UI panels are
 * preloaded, then opens MainPanel. Show sets a target percentage that coroutines raise through
 * AddFillAmount, and Update moves the displayed value toward it one point per frame. ILoadRes
 * waits for the display to reach 80 and adds the last 20. At 100, Update hides the panel, starts
 * BGM if it is not already playing, and shows MainPanel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LoadingPanel : UIBase
{
    //异步加载管理
    private AsyncOperation m_asyncOperation;
    //贴图第一深度，载入游戏框架时显示
    private Image m_imageProgress;
    //进度值
    private float m_fFillAmount;
    /// <summary>
    /// Displayed progress in percent, catching up with the target m_fFillAmount one point per
    /// frame.
    /// </summary>
    private float m_fCurFillAmount;
    //转圈
    private GameObject m_zgObj;
    //是否已经载入游戏配置文件
    private bool m_bIsLoadUI;

    public override void Init()
    {
        base.Init();

        m_imageProgress = transform.Find("ImageProgress").GetComponent<Image>();
        m_zgObj = transform.Find("zg").gameObject;
        m_bIsLoadUI = true;
    }

    public override void Show()
    {
        base.Show();
        m_fCurFillAmount = 0;
        m_fFillAmount = 0;
        m_imageProgress.fillAmount = 0;
        //游戏框架加载进度
        AddFillAmount(20);
        StartCoroutine(ILoadLevel());
        StartCoroutine(ILoadRes());

        // Without UI loading, the target becomes 20 + 50 + 10 once the scene loads, which is 80,
        // so ILoadRes can add its final 20. With UI loading these calls give only 30, and another
        // 50 must arrive through AddFillAmount before 80 is reached.
        if (m_bIsLoadUI)
        {
            m_zgObj.SetActive(true);

            List<string> arr = new List<string>();
            arr.Add("MainPanel");
            arr.Add("UpgradeDecoratePanel");
            arr.Add("UpgradeTicketPanel");
            arr.Add("SettingPanel");
            arr.Add("GetMoneyPanel");

            StartCoroutine(UIManage.Instance.ILoadResPanel(arr));
        }
        else
        {
            m_zgObj.SetActive(false);
            AddFillAmount(50);
        }
    }

    //载入游戏配置文件，创建UI
    private IEnumerator ILoadRes()
    {
        while (true)
        {
            if (m_fCurFillAmount >= 80)
            {
                AddFillAmount(20);
                yield break;
            }
            yield return 0;
        }
    }

    //异步载入游戏场景
    private IEnumerator ILoadLevel()
    {
        m_asyncOperation = SceneManager.LoadSceneAsync("GameScene");
        while (true)
        {
            //异步载入，帧结束后直接进入到新场景
            if (m_asyncOperation.isDone)
            {
                AddFillAmount(10);
                SEHAudioManager.Instance.AdvanceResLoad();

                yield break;
            }
            yield return 0;
        }
    }
    public void CloseLoadUI()
    {
        // Call this before Show to skip panel preloading; Init resets the flag to true.
        m_bIsLoadUI = false;
    }

    //根据传进的值来设置进度
    private void SetFillAmount(float _value)
    {
        m_fFillAmount = _value;
    }

    //根据传进的值来增加进度
    public void AddFillAmount(float _value)
    {
        m_fFillAmount += _value;
    }

    public override void Hide()
    {
        base.Hide();
    }


    private void Update()
    {
        if (m_fCurFillAmount < m_fFillAmount)
        {
            m_fCurFillAmount++;
        }
        m_imageProgress.fillAmount = m_fCurFillAmount / 100;

        if (m_fCurFillAmount >= 100)
        {
            Hide(); 
            if (SEHAudioManager.Instance.IsAudioPlaying("BGM") == false)
            {
                SEHAudioManager.Instance.PlayAudio("BGM", true, true, AudioType.BgMusic);
            }

            UIManage.Instance.GetPanel("MainPanel").Show();
        }
    }
}
