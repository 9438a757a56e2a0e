/*
 * Coordinates the queue lanes. It opens as many LineUpManage lanes as the queue level allows,
 * shows the shared count and each lane's progress bar, and hands queued people to the elevator.
 * pCurCapacity is the shared number of admitted people: lanes raise it when their timer fills, and
 * TakeElevator lowers it. Raising pLineUpQueueLevel at runtime opens the lane at that index
 * through InitHalfway. Acceleration lasts 3 seconds, is passed on to every lane and fires a
 * callback when it ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// 排队管理总管
public class LineUpAllManage : MonoBehaviour
{
    public int pCurCapacity
    {
        set;
        get;
    }

    /// <summary>
    /// Used in parallel with m_barrierObjs and m_lineUpProgress by index, so all three arrays need
    /// matching lengths.
    /// </summary>
    public LineUpManage[] m_lineUpManage;
    public GameObject[] m_barrierObjs;

    public Text m_lineUpText;
    // 舔条
    public Image[] m_lineUpProgress;

    // 排队名额数量
    private int[] m_lineUpQueues = { 1, 2, 3 };
    // 当前名额数量等级
    private int m_iCurQueueLevel;

    // 队伍容量等级
    private int[] m_lineUpCapacitys = { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };

    // 是否有加速
    private bool m_bIsAccelerate;
    // 加速时间
    private float m_fAccTime;
    // 介绍结束回调函数
    private CallBack m_accEndCallBack = null;
    /// <summary>
    /// 加速结束回调函数
    /// </summary>
    public delegate void CallBack();

    void Start()
    {
        pCurCapacity = 0;
        m_bIsAccelerate = false;

        // Everything starts closed (barriers on, bars hidden) before the lanes allowed by the
        // level are opened.
        for (int i = 0; i < m_barrierObjs.Length; i++)
        {
            m_barrierObjs[i].SetActive(true);
        }
        for (int i = 0; i < m_lineUpProgress.Length; i++)
        {
            m_lineUpProgress[i].gameObject.SetActive(false);
        }

        m_iCurQueueLevel = PlayerData.Instance.pLineUpQueueLevel;
        // For example, queue level 1 maps to 2 lanes, so lanes 0 and 1 are initialised and
        // unblocked.
        for (int i = 0; i < m_lineUpQueues[m_iCurQueueLevel]; i++)
        {
            m_lineUpManage[i].gameObject.SetActive(true);
            m_lineUpManage[i].Init();
            m_barrierObjs[i].SetActive(false);
            m_lineUpProgress[i].gameObject.SetActive(true);
        }

    }

    void Update()
    {
        // Shows admitted people against the maximum, for example "3/7".
        m_lineUpText.text = pCurCapacity + "/" + GetLineUpCapacity();

        // 方便测试
        if (Input.GetKeyDown(KeyCode.J))
        {
            PlayerData.Instance.pLineUpQueueLevel++;
        }
        // Only the lane whose index equals the new level is opened, so each one-step level rise
        // opens the next lane; for example, going from level 1 to 2 opens the third lane.
        if (m_iCurQueueLevel != PlayerData.Instance.pLineUpQueueLevel)
        {
            m_iCurQueueLevel = PlayerData.Instance.pLineUpQueueLevel;
            // Levels at or beyond the lane count open nothing.
            if (m_iCurQueueLevel < m_lineUpManage.Length)
            {
                m_lineUpManage[m_iCurQueueLevel].gameObject.SetActive(true);
                m_lineUpManage[m_iCurQueueLevel].InitHalfway();
                m_barrierObjs[m_iCurQueueLevel].SetActive(false);
                m_lineUpProgress[m_iCurQueueLevel].gameObject.SetActive(true);
            }
        }

        // 进度条状态
        for (int i = 0; i < m_lineUpManage.Length; i++)
        {
            // Runs for every lane, including ones not yet opened.
            m_lineUpProgress[i].fillAmount = m_lineUpManage[i].GetEndTimeProgress();
        }

        // 加速倒计时
        if (m_bIsAccelerate)
        {
            m_fAccTime -= Time.deltaTime;
            if (m_fAccTime <= 0)
            {
                if (m_accEndCallBack != null)
                {
                    m_accEndCallBack();
                }
                SetAccelerate(false, null);
                m_bIsAccelerate = false;
            }
        }
    }

    /// <summary>
    /// 获取当前队伍最大容量
    /// </summary>
    /// <returns></returns>
    public int GetLineUpCapacity()
    {
        // For example, capacity level 2 gives 7 people.
        return m_lineUpCapacitys[PlayerData.Instance.pLineUpCapacityLevel];
    }

    /// <summary>
    /// 加速结束回调
    /// </summary>
    public void SetAccelerate(bool _isAccelerate, CallBack _endCallBack)
    {
        m_bIsAccelerate = _isAccelerate;
        // The countdown restarts at 3 seconds on every call, including the call that switches
        // acceleration off.
        m_fAccTime = 3;
        m_accEndCallBack = _endCallBack;
        for (int i = 0; i < m_lineUpManage.Length; i++)
        {
            m_lineUpManage[i].SetAccelerate(m_bIsAccelerate);
        }
    }

    /// <summary>
    /// 是否是加速状态
    /// </summary>
    /// <returns></returns>
    public bool IsAccelerate()
    {
        return m_bIsAccelerate;
    }

    /// <summary>
    /// 电梯来了带人
    /// </summary>
    /// <param name="_takeCount">带多少人</param>
    /// <returns>带走多少人</returns>
    public int TakeElevator(int _takeCount)
    {
        int takeTempCount = 0;
        // The loop is bounded by the starting count and moves people out of the shared count one
        // at a time. For example, with 4 queued, a request of 2, and 5 of 10 board places used, it
        // takes 1 (check 6) then 2, matches the request and returns 2. Because the check comes
        // after the increment, at least one person is taken whenever anyone is queued.
        for (int i = 0, max = pCurCapacity; i < max; i++)
        {
            takeTempCount++;
            pCurCapacity--;

            int checkCount = takeTempCount + SceneManage.Instance.m_slidingBoardManage.GetSimulateWaitPeople();
            // 有可用的位置
            if (pCurCapacity <= 0 || takeTempCount == _takeCount || checkCount >= SceneManage.Instance.m_slidingBoardManage.GetMaxCapacity())
            {
                break;
            }
        }
        return takeTempCount;
    }
}
