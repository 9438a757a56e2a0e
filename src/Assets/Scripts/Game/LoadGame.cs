/*
 * Bootstraps the game once per run: a static flag lets only the first Start load player data,
 * create the RefreshUpdateData and UICommunicator objects, keep the EventSystem and itself across
 * scenes, and show the loading panel. Later copies skip that setup. The back key, focus changes
 * and quitting are handled every frame or event, muting audio and saving data.
 */
using UnityEngine;

/// <summary>
/// 要最先挂载，最先运行的场景脚本
/// </summary>
public class LoadGame : MonoBehaviour
{
    private static bool m_bIsInit = true;
    UIBase m_loadingPanel;

    void Start()
    {
        // 装载游戏数据
        if (m_bIsInit)
        {
            //设置帧率
            Application.targetFrameRate = 120;
            //屏幕自动休眠时间
            Screen.sleepTimeout = -1;
            // 加载数据
            PlayerData.Instance.Load();

            //  创建刷新时间
            GameObject objRefresh = new GameObject("RefreshUpdateData");
            objRefresh.AddComponent<RefreshUpdateData>();

            // 事件系统保持不销毁
            GameObject objEvent = GameObject.Find("EventSystem");
            DontDestroyOnLoad(objEvent);

            // 创建通信脚本
            GameObject objCommunicator = new GameObject("UICommunicator");
            objCommunicator.AddComponent<UICommunicator>();

            m_loadingPanel = UIManage.Instance.GetPanel("LoadingPanel");
            m_loadingPanel.Show();

            // 零点刷新监测
            if (PlayerData.Instance.ZeroUpdateData())
            {
                PlayerData.Instance.pLogin++;
                Debug.LogError("零点刷新");
                PlayerData.Instance.Save();
            }

            m_bIsInit = false;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // 0:点击返回键
            if (m_loadingPanel.gameObject.activeSelf == false)
            {
                // 0:未点击返回键
                if (SingletonNoMono<SystemCaller>.Instance.QuitGameCtr() == 1)
                {
                    // 打开页面，退出游戏
                    SingletonNoMono<SystemCaller>.Instance.QuitGame();
                }
                else
                {
                    // 打开退出页面
                    UIManage.Instance.GetPanel("ExitPanel").Show();
                }
            }
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // Audio is muted when focus is lost and unmuted when it returns.
        SEHAudioManager.Instance.MuteAllAudio(!focusStatus);
    }

    void OnApplicationQuit()
    {
        // 保存游戏数据
        PlayerData.Instance.Save();
    }
}
