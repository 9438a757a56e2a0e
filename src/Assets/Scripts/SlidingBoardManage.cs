/*
 * Runs the slide stage. People handed over by the elevator wait in a counter, and each time a
 * spawn timer fills, the whole waiting count is released as SlidingBoardPlayer objects, 0.2
 * seconds apart, onto one of up to two boards. Finished players are destroyed once they report
 * IsEndMovePoint. ChangeSlidingBoardLevel builds the board objects from a single level number.
 * SetAccelerate starts a 3-second boost that doubles the spawn timer and slider speeds, which are
 * also doubled while double coins are on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
public class SlidingBoardManage : MonoBehaviour
{
    public delegate void CallBack();
    /// <summary>
    /// Slider speeds are indexed by pSlidingSpeedLevel, capacities by pSlidingCapacityLevel, and
    /// spawn intervals in seconds by pSlidingTimeLevel. Each level must stay below its table's
    /// length (9, 14 and 11 entries).
    /// </summary>
    private float[] m_slidingSpeeds = new float[]{6,6.5f,7,7.5f,8,8.5f,9,9.5f,10};
    private int[] m_slidingCapacitys = new int[]{2,3,4,5,6,7,8,9,10,11,12,13,14,15};
    private float[] m_slidingTimes = new float[]{8,7.2f,6.4f,5.8f,5.2f,4.7f,4.2f,3.8f,3.4f,3.0f,2.7f};
    public Transform m_slidingBoardParent;
    private SlidingBoardItem m_slidingBoardItem1;
    private SlidingBoardItem m_slidingBoardItem2;
    public List<Transform> m_lstLeavePoints;
    public Text m_slidingBoardText;
    public Image m_slidingBoardProgress;
    private List<SlidingBoardPlayer> m_lstPlayerItem;
    /// <summary>
    /// Prefab加载
    /// </summary>
    private UnityEngine.Object m_objectRes;
    
    
    /// <summary>
    /// 当前更新时间
    /// </summary>
    private float m_fUpdateTime;
    /// <summary>
    /// People waiting to slide. AddWaitPeople fills this count, and it is cleared when a batch is
    /// released.
    /// </summary>
    private int m_iWaitPeople = 0;
    /// <summary>
    /// -1 differs from any real type, so the first ChangeSlidingBoardLevel call always builds
    /// boards.
    /// </summary>
    private int m_iCurTypeID = -1;
    private int m_iCurCount = -1;
    private float m_fCreateTime;
    /// <summary>
    /// A separate counter, filled by AddSimulateWaitPeople and compared with capacity by
    /// CheckSimulateWaitPeopleMax. It is also zeroed when a batch is released.
    /// </summary>
    private int m_iSimulateWaitPeople = 0;

    private bool m_bIsAccelerate;
    private float m_fAccTime;
    private CallBack m_accEndCallBack;

    void Start()
    {
        m_bIsAccelerate = false;
        m_fAccTime = 0;
        // The list must exist before ChangeSlidingBoardLevel, because its type-change branch walks
        // the list to destroy players.
        m_lstPlayerItem = new List<SlidingBoardPlayer>();

        ChangeSlidingBoardLevel(PlayerData.Instance.pSlidingLevel);
    }

    
    // Update is called once per frame
    void Update()
    {
        m_slidingBoardText.text = m_iWaitPeople + "/" + GetMaxCapacity();
        // Removes at most one finished player per frame. The loop stops after Remove because the
        // list has shifted.
        for (int i=0; i<m_lstPlayerItem.Count; i++)
        {
            if (m_lstPlayerItem[i].IsEndMovePoint())
            {
                GameObject obj = m_lstPlayerItem[i].gameObject;
                m_lstPlayerItem.Remove(m_lstPlayerItem[i]);
                Destroy(obj);
                break;
            }
        }

        if (m_bIsAccelerate)
        {
            m_fAccTime -= Time.deltaTime;
            if (m_fAccTime <= 0)
            {
                // The callback runs before SetAccelerate(false, null), which returns live players
                // to normal speed and clears the stored callback.
                if (m_accEndCallBack != null)
                {
                    m_accEndCallBack();
                }
                SetAccelerate(false, null);
                m_bIsAccelerate = false;
            }
        }
        
        if (m_bIsAccelerate || RefreshUpdateData.Instance.IsDoubleMoney())
        {
            // Doubling the timer halves the wait, e.g. at time level 0 the 8-second interval fills
            // in 4 real seconds.
            m_fCreateTime += Time.deltaTime * 2;
        }
        else
        {
            m_fCreateTime += Time.deltaTime;
        }
        

        if (m_fCreateTime >= m_slidingTimes[PlayerData.Instance.pSlidingTimeLevel])
        {
            // The timer resets even when nobody is waiting, so people added just after the reset
            // wait a full interval.
            if (m_iWaitPeople > 0)
            {
                // 生成
                StartCoroutine(DelayCreatePlayer(m_iWaitPeople));
                
                m_iWaitPeople = 0;
                m_iSimulateWaitPeople = 0;
            }
            m_fCreateTime = 0;
        }
        // The fill runs from 0 to 1 as the timer approaches the interval.
        m_slidingBoardProgress.fillAmount = m_fCreateTime / m_slidingTimes[PlayerData.Instance.pSlidingTimeLevel];
    }

    /// <summary>
    /// The count is fixed at call time, so people added later go to the next batch. Three people
    /// appear at about 0.2, 0.4 and 0.6 seconds.
    /// </summary>
    private IEnumerator DelayCreatePlayer(int _count)
    {
        for (int i=0; i<_count; i++)
        {
            yield return new WaitForSeconds(0.2f);
            CreatePlayer();
        }
    }

    private void CreatePlayer()
    {
        // The prefab is loaded once and reused for every later player.
        if (m_objectRes == null)
        {
            m_objectRes = Resources.Load("Prefabs/Player/SlidingBoardPlayer");
        }
        GameObject mainObj = Instantiate(m_objectRes) as GameObject;
        mainObj.transform.SetParent(null);
        SlidingBoardPlayer playerItem = mainObj.GetComponent<SlidingBoardPlayer>();

        // 生成玩家
        if (m_slidingBoardItem2 == null)
        {
            playerItem.Init(m_slidingBoardItem1.m_lstPoints, m_lstLeavePoints[UnityEngine.Random.Range(0, m_lstLeavePoints.Count)]);
        }
        else
        {
            // With two boards, Random.Range(0, 2) returns 0 or 1, so each board gets about half
            // the players. The leave point is also drawn uniformly from m_lstLeavePoints.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                playerItem.Init(m_slidingBoardItem1.m_lstPoints, m_lstLeavePoints[UnityEngine.Random.Range(0, m_lstLeavePoints.Count)]);
            }
            else
            {
                playerItem.Init(m_slidingBoardItem2.m_lstPoints, m_lstLeavePoints[UnityEngine.Random.Range(0, m_lstLeavePoints.Count)]);
            }
        }
        // Speed is chosen at creation. SetAccelerate later adjusts players that are already in the
        // list.
        if (m_bIsAccelerate || RefreshUpdateData.Instance.IsDoubleMoney())
        {
            playerItem.SetMoveSpeed(m_slidingSpeeds[PlayerData.Instance.pSlidingSpeedLevel] * 2);
        }
        else
        {
            playerItem.SetMoveSpeed(m_slidingSpeeds[PlayerData.Instance.pSlidingSpeedLevel]);
        }

        m_lstPlayerItem.Add(playerItem);
    }

    private void CreateSlidingBoard(int _typeID, int _itemID)
    {
        // Prefab names follow SlidingBoard{type}_{item}. Types 1 and above put both items at one
        // position, while type 0 gives item 1 its own spot.
        GameObject mainObj = Instantiate(Resources.Load("Prefabs/SlidingBoard/SlidingBoard" + _typeID + "_" + _itemID)) as GameObject;
        mainObj.transform.SetParent(m_slidingBoardParent);
        switch (_typeID)
        {
            case 0:
                {
                    if (_itemID == 0)
                    {
                        mainObj.transform.localPosition = new Vector3(1.26f, 3.72f, 2.46f);
                    }
                    else if (_itemID == 1)
                    {
                        mainObj.transform.localPosition = new Vector3(3.33f, 3.72f, 2.46f);
                    }
                }
                break;
            case 1:
                {
                    if (_itemID == 0)
                    {
                        mainObj.transform.localPosition = new Vector3(2.19f, -3.40f, -3.39f);
                    }
                    else if (_itemID == 1)
                    {
                        mainObj.transform.localPosition = new Vector3(2.19f, -3.40f, -3.39f);
                    }
                }
                break;
            case 2:
                {
                    if (_itemID == 0)
                    {
                        mainObj.transform.localPosition = new Vector3(2.92f, -3.20f, -0.83f);
                    }
                    else if (_itemID == 1)
                    {
                        mainObj.transform.localPosition = new Vector3(2.92f, -3.20f, -0.83f);
                    }
                }
                break;
            case 3:
                {
                    if (_itemID == 0)
                    {
                        mainObj.transform.localPosition = new Vector3(2.92f, -3.20f, -0.83f);
                    }
                    else if (_itemID == 1)
                    {
                        mainObj.transform.localPosition = new Vector3(2.92f, -3.20f, -0.83f);
                    }
                }
                break;
            default:
                {
                    if (_itemID == 0)
                    {
                        mainObj.transform.localPosition = new Vector3(2.92f, -3.20f, -0.83f);
                    }
                    else if (_itemID == 1)
                    {
                        mainObj.transform.localPosition = new Vector3(2.92f, -3.20f, -0.83f);
                    }
                }
                break;
        }
        mainObj.transform.localEulerAngles = new Vector3(0, 180.0f, 0);

        SlidingBoardItem slidingBoardItem = mainObj.GetComponent<SlidingBoardItem>();
        // Only item IDs 0 and 1 are kept, and the callers pass only i % 2 or (count - 1) % 2,
        // which are always 0 or 1.
        if (_itemID == 0)
        {
            m_slidingBoardItem1 = slidingBoardItem;
        }
        else if (_itemID == 1)
        {
            m_slidingBoardItem2 = slidingBoardItem;
        }
    }

    public void ChangeSlidingBoardLevel(int _level)
    {
        // Each block of eight levels is one board type. Levels 0 to 3 in a block give one board
        // and levels 4 to 7 give two. E.g. level 13 gives type 1 with two boards, and level 3
        // gives type 0 with one.
        int boardItemCount = (_level % 8) / 4 + 1;
        int boardTypeID = _level / 8;
        // A new type rebuilds the boards from scratch, destroys every sliding player and clears
        // the waiting count.
        if (m_iCurTypeID != boardTypeID)
        {
            // 如果类型ID转变
            m_iCurTypeID = boardTypeID;
            if (m_slidingBoardItem1 != null)
            {
                Destroy(m_slidingBoardItem1.gameObject);
            }
            if (m_slidingBoardItem2 != null)
            {
                Destroy(m_slidingBoardItem2.gameObject);
            }
            for (int i=0; i<boardItemCount; i++)
            {
                CreateSlidingBoard(boardTypeID, i % 2);
            }
            m_iCurCount = boardItemCount;

            for (int i=0; i<m_lstPlayerItem.Count; i++)
            {
                if (m_lstPlayerItem[i] != null)
                {
                    Destroy(m_lstPlayerItem[i].gameObject);
                }
            }
            m_lstPlayerItem.Clear();
            m_iWaitPeople = 0;
        }
        else
        {
            if (m_iCurCount != boardItemCount)
            {
                m_iCurCount = boardItemCount;
                // With the same type and a changed count, only the board at index count - 1 is
                // added, e.g. going from one board to two creates item 1.
                CreateSlidingBoard(boardTypeID, (m_iCurCount - 1) % 2);
            }
        }

        // The position within the block sets board detail. The first board is capped at 3, and the
        // second gets itemLevel % 4. E.g. level 13 gives itemLevel 5, so the boards get 3 and 1.
        int itemLevel = _level % 8;
        if (itemLevel > 3)
        {
            m_slidingBoardItem1.SetLevel(3);
        }
        else
        {
            m_slidingBoardItem1.SetLevel(itemLevel);
        }
        if (m_slidingBoardItem2 != null)
        {
            m_slidingBoardItem2.SetLevel(itemLevel % 4);
        }
    }

    public void SetAccelerate(bool _isAccelerate, CallBack _endCallBack)
    {
        m_bIsAccelerate = _isAccelerate;
        // Every call restarts the 3-second timer, including the call with false that is made when
        // the timer ends.
        m_fAccTime = 3;
        m_accEndCallBack = _endCallBack;
        // Re-speeds every player already sliding to either double or normal speed.
        for (int i = 0; i < m_lstPlayerItem.Count; i++)
        {
            if (m_bIsAccelerate)
            {
                m_lstPlayerItem[i].SetMoveSpeed(m_slidingSpeeds[PlayerData.Instance.pSlidingSpeedLevel] * 2);
            }
            else
            {
                m_lstPlayerItem[i].SetMoveSpeed(m_slidingSpeeds[PlayerData.Instance.pSlidingSpeedLevel]);
            }
        }
    }

    public void AddWaitPeople(int _count)
    {
        this.m_iWaitPeople += _count;
    }

    public void AddSimulateWaitPeople(int _count)
    {
        this.m_iSimulateWaitPeople += _count;
    }
    public int GetSimulateWaitPeople()
    {
        return this.m_iSimulateWaitPeople;
    }

    /// <summary>
    /// 判断并模拟等待队伍人数满
    /// </summary>
    public bool CheckSimulateWaitPeopleMax()
    {
        // True once the counter reaches the capacity, e.g. 2 at capacity level 0.
        return this.m_iSimulateWaitPeople >= this.m_slidingCapacitys[PlayerData.Instance.pSlidingCapacityLevel];
    }

    /// <summary>
    /// 判断等待队伍人数满
    /// </summary>
    public bool CheckCapacityMax()
    {
        return this.m_iWaitPeople >= this.m_slidingCapacitys[PlayerData.Instance.pSlidingCapacityLevel];
    }

    /// <summary>
    /// 获取最大容量
    /// </summary>
    /// <returns></returns>
    public int GetMaxCapacity()
    {
        return this.m_slidingCapacitys[PlayerData.Instance.pSlidingCapacityLevel];
    }
}
