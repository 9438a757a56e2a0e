/*
 * Runs one queue lane, keeping up to a level-based number of LineUpPlayer objects on slot points
 * and timing how long the front one waits. When that timer reaches the level's entry time and the
 * shared capacity in LineUpAllManage has room, the shared count rises and the front player walks
 * to the end point. Once it arrives, it is destroyed, the others move up one slot and a
 * replacement spawns after a random delay. Init fills the slots instantly, while InitHalfway
 * staggers the spawns through a coroutine. m_listLineUpPoint1 needs at least as many slots as the
 * largest people count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LineUpManage : MonoBehaviour {
    //排队总管理
    public LineUpAllManage m_lineUpAllManage;
    // 骑士生成地点
    public Transform m_createPoint1;
    // 排队终点
    public Transform m_endPoint1;
    // 排队的骑士的位置
    public List<Transform> m_listLineUpPoint1;
    // 排队中的骑士
    private List<LineUpPlayer> m_lstPlayerItem;
    /// <summary>
    /// Prefab loaded on first use and then reused.
    /// </summary>
    private Object m_objectRes = null;

    // 排队人数
    private int[] m_lineUpPeoples = { 4, 5, 6, 7, 8, 9 };
    // 排队速度

    private float[] m_lineUpSpeeds = { 6f, 7.0f, 8f, 9f };
    // 人进场时间
    private float[] m_lineUpTimes = { 6.0f, 5.4f, 4.8f, 4.3f, 3.9f, 3.5f, 3.1f, 2.8f, 2.5f, 2.3f, 2.0f };
    // 入室实际
    private float m_fEndTime;
    // 骑会生成的间隔时间
    private float m_fCreateTime;
    /// <summary>
    /// Last people count applied, so Update can detect a level upgrade.
    /// </summary>
    private int m_iCurPeoples;
    // 加速当前状态
    private bool m_bIsAccelerate;

    public void Init()
    {
        m_lstPlayerItem = new List<LineUpPlayer>();
        // Players are placed straight onto their slots, because CreatePlayer(true) uses the
        // current list count as the slot index.
        for (int i = 0; i < m_lineUpPeoples[PlayerData.Instance.pLineUpPeopleLevel]; i++)
        {
            CreatePlayer(true);
        }
        m_iCurPeoples = m_lineUpPeoples[PlayerData.Instance.pLineUpPeopleLevel];
    }

    /// <summary>
    /// 中途开通排队的初始化方式
    /// </summary>
    public void InitHalfway()
    {
        m_lstPlayerItem = new List<LineUpPlayer>();
        StartCoroutine(DelayCreatePlayer(m_lineUpPeoples[PlayerData.Instance.pLineUpPeopleLevel]));
        m_iCurPeoples = m_lineUpPeoples[PlayerData.Instance.pLineUpPeopleLevel];
    }
    /// <summary>
    /// 延时创建骑士
    /// </summary>
    /// <param name="_count">创建数量</param>
    /// <returns></returns>
    private IEnumerator DelayCreatePlayer(int _count)
    {
        for (int i = 0; i < _count; i++)
        {
            // Each spawn waits a random 0.2 to 0.8 seconds after the previous one.
            float randTime = Random.Range(0.2f, 0.8f);
            yield return new WaitForSeconds(randTime);
            CreatePlayer();
        }
    }

    void Update()
    {
        bool ischanged = false;
        //用ischanged判断此移动是否发生过结束，如果发生过结束，那么就要让人重新排队移动，如果没有就不要，即每次有人结束移动就要重新排队移动
        //移动是否结束
        if (m_fCreateTime > 0)
        {
            m_fCreateTime -= Time.deltaTime;
            if (m_fCreateTime <= 0)
            {
                CreatePlayer();
            }
        }
        // After an upgrade, the missing players are spawned and any pending single replacement is
        // cancelled. For example, level 0 to 1 raises 4 to 5, so with 4 present, one is created.
        if (m_iCurPeoples != m_lineUpPeoples[PlayerData.Instance.pLineUpPeopleLevel])
        {
            m_iCurPeoples = m_lineUpPeoples[PlayerData.Instance.pLineUpPeopleLevel];
            int createCount = m_iCurPeoples - m_lstPlayerItem.Count;
            StartCoroutine(DelayCreatePlayer(createCount));
            m_fCreateTime = 0;
        }
        for (int i = 0; i < m_lstPlayerItem.Count; i++)
        {
            // At most one finished player is removed per frame.
            if (m_lstPlayerItem[i].IsEndMovePoint())
            {
                GameObject obj = m_lstPlayerItem[i].gameObject;
                m_lstPlayerItem.Remove(m_lstPlayerItem[i]);
                Destroy(obj);
                ischanged = true;
                m_fCreateTime = Random.Range(0, 0.8f);
                break;
            }
        }
        //如果ischanged为真，那么说明发生过结束
        if (ischanged)
        {
            // Slots are reassigned by list index so everyone behind the removed player moves
            // forward one point.
            for (int i = 0; i < m_lstPlayerItem.Count; i++)
            {
                m_lstPlayerItem[i].SetTarget(m_listLineUpPoint1[i]);
            }
        }
        //每帧都在增加至排队时间
        if (m_lstPlayerItem.Count > 0 && m_lineUpAllManage.pCurCapacity < m_lineUpAllManage.GetLineUpCapacity() && m_lstPlayerItem[0].IsGotoTarget())//此处不用判断是否有后续方块,若没有自动停止不记时
        {
            // The wait timer only advances when the front player stands at its slot and the shared
            // count is below its limit, and it runs at double rate when accelerating or when
            // double money is active.
            if (m_bIsAccelerate || RefreshUpdateData.Instance.IsDoubleMoney())
            {
                // 时间减半
                m_fEndTime += Time.deltaTime * 2;
            }
            else
            {
                m_fEndTime += Time.deltaTime;
            }
            
            // For example, time level 0 needs 6 seconds, or 3 seconds at double rate.
            if (m_fEndTime >= m_lineUpTimes[PlayerData.Instance.pLineUpTimeLevel])
            {
                //实际入场队列清零
                m_fEndTime = 0;
                //累加总管的实际队列人数
                m_lineUpAllManage.pCurCapacity++;
                // The shared count rises each time the timer fills, while the pEndStatus check
                // stops a player who is already leaving from being sent again.
                if (!m_lstPlayerItem[0].pEndStatus)
                {
                    m_lstPlayerItem[0].SetTarget(m_endPoint1);
                    m_lstPlayerItem[0].SetEndStatus();
                }
            }
        }
    }

    /// <summary>
    /// 获取结束时间进度0~1
    /// </summary>
    public float GetEndTimeProgress()
    {
        // Ratio of elapsed wait to required time. For example, 3 of 6 seconds gives 0.5.
        return m_fEndTime / m_lineUpTimes[PlayerData.Instance.pLineUpTimeLevel];
    }

    /// <summary>
    /// 加速状态
    /// </summary>
    public void SetAccelerate(bool _isAccelerate)
    {
        m_bIsAccelerate = _isAccelerate;

        // The list is null for lanes that were never initialised, and LineUpAllManage calls this
        // on every lane.
        if (m_lstPlayerItem != null)
        {
            for (int i = 0; i < m_lstPlayerItem.Count; i++)
            {
                if (m_bIsAccelerate)
                {
                    m_lstPlayerItem[i].SetMoveSpeed(m_lineUpSpeeds[PlayerData.Instance.pLineUpSpeedLevel] * 2);
                }
                else
                {
                    m_lstPlayerItem[i].SetMoveSpeed(m_lineUpSpeeds[PlayerData.Instance.pLineUpSpeedLevel]);
                }
            }
        }
    }


    /// <summary>
    /// 生成骑士
    /// </summary>
    /// <param name="_initPos">是否初始化到骑士的位置</param>
    public void CreatePlayer(bool _initPos = false)
    {
        if (m_objectRes == null)
        {
            m_objectRes = Resources.Load("Prefabs/Player/LineUpPlayer");
        }
        // Returns without spawning when the lane is full, so extra coroutine spawns do nothing.
        if (m_lstPlayerItem.Count >= m_lineUpPeoples[PlayerData.Instance.pLineUpPeopleLevel])
        {
            return;
        }
        GameObject item = Instantiate(m_objectRes) as GameObject;
        item.transform.SetParent(null);
        // 创建位置
        if (_initPos)
        {
            // The initial fill places the player directly on its slot, while other spawns start at
            // the creation point and walk in.
            item.transform.position = m_listLineUpPoint1[m_lstPlayerItem.Count].position;
        }
        else
        {
            item.transform.position = m_createPoint1.position;
        }
        item.transform.eulerAngles = Vector3.zero;
        LineUpPlayer item1 = item.GetComponent<LineUpPlayer>();
        // The new player targets the next free slot, whose index is the current count.
        item1.SetTarget(m_listLineUpPoint1[m_lstPlayerItem.Count]);
        // 创建移动速度
        if (m_bIsAccelerate || RefreshUpdateData.Instance.IsDoubleMoney())
        {
            item1.SetMoveSpeed(m_lineUpSpeeds[PlayerData.Instance.pLineUpSpeedLevel] * 2);
        }
        else
        {
            item1.SetMoveSpeed(m_lineUpSpeeds[PlayerData.Instance.pLineUpSpeedLevel]);
        }
        m_lstPlayerItem.Add(item1);
    }

}
