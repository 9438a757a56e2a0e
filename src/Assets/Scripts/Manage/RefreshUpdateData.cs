/*
 * Keeps a double-coin timer that survives scene loads. OpenDoubleMoney starts a 300-second window
 * and Update counts it down each frame. Other code calls IsDoubleMoney or GetDoubleMoneyTime while
 * the window runs.
 */
using UnityEngine;


/// <summary>
/// 刷新数据
/// </summary>
public class RefreshUpdateData : MonoBehaviour
{
    /// <summary>
    /// 当前是否双倍
    /// </summary>
    private bool m_bIsDoubleMoney;

    /// <summary>
    /// 双倍时间
    /// </summary>
    private float m_fDoubleMoneyTime;

    private static RefreshUpdateData mInstance = null;

    public static RefreshUpdateData Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
        // -1 marks that no window is active, and GetDoubleMoneyTime returns it while the timer is
        // off.
        m_fDoubleMoneyTime = -1;
        m_bIsDoubleMoney = false;
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        Update();
    }

    /// <summary>
    /// 打开双倍金币
    /// </summary>
    public void OpenDoubleMoney()
    {
        m_bIsDoubleMoney = true;
        // Calling this again while a window is active restarts it at 300 seconds rather than
        // adding time.
        m_fDoubleMoneyTime = 300;
    }

    /// <summary>
    /// 获取双倍金币剩余时间
    /// </summary>
    public float GetDoubleMoneyTime()
    {
        if (m_fDoubleMoneyTime >= 0)
        {
            return m_fDoubleMoneyTime;
        }
        return -1;
    }

    /// <summary>
    /// 是否双倍金币
    /// </summary>
    /// <returns></returns>
    public bool IsDoubleMoney()
    {
        return m_bIsDoubleMoney;
    }

    void Update()
    {
        if (m_bIsDoubleMoney)
        {
            m_fDoubleMoneyTime -= Time.deltaTime;
            // On expiry, the flag and the -1 marker are restored together.
            if (m_fDoubleMoneyTime <= 0)
            {
                m_fDoubleMoneyTime = -1;
                m_bIsDoubleMoney = false;
            }
        }
    }
}
