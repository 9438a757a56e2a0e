/*
 * Spawns elevator riders on a timer up to a level-based cap, fills them with people taken from the
 * queue, and destroys them when they reach their end. Each spawn asks the queue manager (through
 * SceneManage) for up to the manned capacity, trims that count against the sliding board's
 * remaining room, and adds the result to the board's simulated waiting count. A 3-second
 * acceleration mode doubles rider speed, halves the spawn interval and then fires a callback.
 * Speed, count and manned values come from arrays indexed by PlayerData levels, so those levels
 * must stay inside the array bounds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 电梯管理
/// </summary>
public class ElevatorManage : MonoBehaviour
{
    // 层数骑士点
    public List<Transform> m_lstUpPoints;
    // 每层起始点
    public List<Transform> m_lstDownPoints;
    // 电梯里的骑士
    private List<ElevatorPlayer> m_lstPlayerItem;
    /// <summary>
    /// Prefab cached on the first spawn so Resources.Load runs only once.
    /// </summary>
    private Object m_objectRes = null;
    // 电梯创建时间
    private float m_fUpdateTime;
    // 当前电梯骑士数量
    private int m_iCurElevatorCount;
    // 电梯创建人间隔
    private float m_fElevatorDisTime;
    // 等待人数
    private int m_iSimulateWaitPeople;

    // 电梯速度
    private float[] m_elevatorSpeeds = new float[] { 3f, 3.5f, 4f, 4.5f, 5f, 5.5f, 6f, 6.5f, 7f, 7.5f, 8f, 8.5f };
    // 最大电梯限制
    private int[] m_elevatorCount = new int[] { 3, 4, 5, 6, 7, 8 };
    // 电梯载人数
    private int[] m_elevatorManned = new int[] { 1, 2, 3 };

    // 是否加速创建
    private bool m_bIsAccelerate;
    // 加速时间
    private float m_fAccTime;
    // 加速结束回调函数
    private CallBack m_accEndCallBack = null;
    /// <summary>
    /// 加速结束回调函数
    /// </summary>
    public delegate void CallBack();
    /// <summary>
    /// 加速结束回调
    /// </summary>
    public void SetAccelerate(bool _isAccelerate, CallBack _endCallBack)
    {
        // Every call restarts the 3-second countdown and replaces the callback, so calling again
        // while active extends the boost.
        m_bIsAccelerate = _isAccelerate;
        m_fAccTime = 3;
        m_accEndCallBack = _endCallBack;
        // 修改当前的骑士速度
        for (int i = 0; i < m_lstPlayerItem.Count; i++)
        {
            if (m_bIsAccelerate)
            {
                m_lstPlayerItem[i].SetMoveSpeed(m_elevatorSpeeds[PlayerData.Instance.pElevatorSpeedLevel] * 2);
            }
            else
            {
                m_lstPlayerItem[i].SetMoveSpeed(m_elevatorSpeeds[PlayerData.Instance.pElevatorSpeedLevel]);
            }
        }
    }

    void Start()
    {
        m_bIsAccelerate = false;
        m_fAccTime = 0;
        m_lstPlayerItem = new List<ElevatorPlayer>();
    }

    void Update()
    {
        // 骑士是否达到终点(终点以^来判断)
        for (int i = 0; i < m_lstPlayerItem.Count; i++)
        {
            // Only one finished rider is removed per frame, and the break also avoids skipping the
            // element that shifts into index i after Remove.
            if (m_lstPlayerItem[i].IsEndMovePoint())
            {
                // 删除
                GameObject obj = m_lstPlayerItem[i].gameObject;
                m_lstPlayerItem.Remove(m_lstPlayerItem[i]);
                Destroy(obj);
                --m_iCurElevatorCount;
                // The count is kept from going below zero.
                if (m_iCurElevatorCount <= 0)
                {
                    m_iCurElevatorCount = 0;
                }
                break;
            }
        }

        // 电梯创建逻辑
        ElevatorLogic();

        // 加速倒计时
        if (m_bIsAccelerate)
        {
            m_fAccTime -= Time.deltaTime;
            if (m_fAccTime <= 0)
            {
                // The callback runs before SetAccelerate(false, null), which then restores normal
                // speeds and clears the callback.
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
    /// 电梯生成逻辑
    /// </summary>
    void ElevatorLogic()
    {
        // Spawning runs only while below the cap. For example, count level 2 allows 5 riders at
        // once.
        if (m_iCurElevatorCount < m_elevatorCount[PlayerData.Instance.pElevatorCountLevel])
        {
            m_fElevatorDisTime += Time.deltaTime;
            // The base interval is 0.5 seconds, which drops to 0.25 seconds when accelerating or
            // when double money is active.
            float disTime = 0.5f;
            if (m_bIsAccelerate || RefreshUpdateData.Instance.IsDoubleMoney())
            {
                // 时间减半
                disTime *= 0.5f;
            }
            if (m_fElevatorDisTime >= disTime)
            {
                // 生成
                ++m_iCurElevatorCount;
                // The timer restarts from zero instead of keeping the overshoot.
                m_fElevatorDisTime = 0;
                // 生成骑士
                if (m_objectRes == null)
                {
                    m_objectRes = Resources.Load("Prefabs/Player/ElevatorPlayer");
                }
                GameObject item = Instantiate(m_objectRes) as GameObject;
                item.transform.SetParent(null);
                ElevatorPlayer item1 = item.GetComponent<ElevatorPlayer>();
                item1.Init(m_lstUpPoints, m_lstDownPoints);
                // Double money doubles the speed of new riders here, but SetAccelerate(false) sets
                // existing riders back to normal speed without checking it.
                if (m_bIsAccelerate || RefreshUpdateData.Instance.IsDoubleMoney())
                {
                    item1.SetMoveSpeed(m_elevatorSpeeds[PlayerData.Instance.pElevatorSpeedLevel] * 2);
                }
                else
                {
                    item1.SetMoveSpeed(m_elevatorSpeeds[PlayerData.Instance.pElevatorSpeedLevel]);
                }

                // 电梯可承载人数
                int maxPeople = m_elevatorManned[PlayerData.Instance.pElevatorMannedLevel];
                // 带走的人数
                int takeWaitingPeople = 0;
                // When the board's simulated waiting count is at its maximum, the rider still
                // spawns and carries 0 people.
                if (SceneManage.Instance.m_slidingBoardManage.CheckSimulateWaitPeopleMax() == false)
                {
                    // 排队到电梯的人
                    takeWaitingPeople = SceneManage.Instance.m_lineUpManage.TakeElevator(maxPeople);
                    // 生成人的数量，不超过当前滑道最大值
                    takeWaitingPeople = CheckPeople(takeWaitingPeople);
                }

                // 显示多个骑士
                item1.ShowModel(takeWaitingPeople);

                //记录到玩家管理里
                m_lstPlayerItem.Add(item1);

                // 等待列表人数增加
                SceneManage.Instance.m_slidingBoardManage.AddSimulateWaitPeople(takeWaitingPeople);
            }
        }
        else
        {
            // Resetting the timer while at the cap means that, after a rider is removed, the next
            // spawn waits a full interval.
            m_fElevatorDisTime = 0;
        }
    }

    /// <summary>
    /// 检测人所占的坑位
    /// </summary>
    /// <param name="_count">当前加入的人数</param>
    /// <returns>可加入的人数</returns>
    int CheckPeople(int _count)
    {
        // Trims the count so that waiting plus new people does not exceed the board capacity. For
        // example, with 8 waiting, 3 new and capacity 10: 11 is over by 1, so the count becomes 2;
        // the next pass gives 10, which is not over, and the loop returns 2.
        int iNewCount = _count;
        while (true)
        {
            int iTempCount = SceneManage.Instance.m_slidingBoardManage.GetSimulateWaitPeople() + iNewCount;
            if (iTempCount > SceneManage.Instance.m_slidingBoardManage.GetMaxCapacity())
            {
                // 超出,减去一些人
                int iSubCount = iTempCount - SceneManage.Instance.m_slidingBoardManage.GetMaxCapacity();
                iNewCount = iNewCount - iSubCount;
            }
            else
            {
                break;
            }
        }
        return iNewCount;
    }
}
