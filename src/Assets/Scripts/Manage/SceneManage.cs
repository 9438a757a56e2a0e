/*
 * Exposes the scene's managers through a static Instance set in Awake. It also shows three rows of
 * decoration objects, and the visible count in each row follows one of three saved upgrade levels.
 * Start shows the first N objects of each row for the current level N. Update then watches for a
 * level change and turns on one more object, with a UI effect at its position.
 */
using UnityEngine;

/// <summary>
/// 场景管理
/// </summary>
public class SceneManage : MonoBehaviour
{
    private static SceneManage mInstance = null;

    public static SceneManage Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Other scripts reach these managers through Instance; the elevator, for example, adds people
    /// through m_slidingBoardManage.
    /// </summary>
    public LineUpAllManage m_lineUpManage;
    public ElevatorManage m_elevatorManage;
    public SlidingBoardManage m_slidingBoardManage;


    public GameObject[] m_treeObjs;
    public GameObject[] m_starObjs;
    public GameObject[] m_balloonObjs;

    /// <summary>
    /// Levels last applied to the decorations. Update compares them with PlayerData to detect an
    /// upgrade.
    /// </summary>
    private int m_iCurSlidingTimeLevel;
    private int m_iCurElevatorSpeedLevel;
    private int m_iCurLineUpTimeLevel;

    void Awake()
    {
        mInstance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        m_iCurSlidingTimeLevel = PlayerData.Instance.pSlidingTimeLevel;
        m_iCurElevatorSpeedLevel = PlayerData.Instance.pElevatorSpeedLevel;
        m_iCurLineUpTimeLevel = PlayerData.Instance.pLineUpTimeLevel;

        for (int i=0; i<m_treeObjs.Length; i++)
        {
            // Object i is shown when the level exceeds i, e.g. level 2 with four trees shows trees
            // 0 and 1 and hides 2 and 3.
            if (m_iCurSlidingTimeLevel > i)
            {
                m_treeObjs[i].SetActive(true);
            }
            else
            {
                m_treeObjs[i].SetActive(false);
            }
        }

        for (int i=0; i<m_starObjs.Length; i++)
        {
            if (m_iCurElevatorSpeedLevel > i)
            {
                m_starObjs[i].SetActive(true);
            }
            else
            {
                m_starObjs[i].SetActive(false);
            }
        }

        for (int i=0; i<m_balloonObjs.Length; i++)
        {
            if (m_iCurLineUpTimeLevel > i)
            {
                m_balloonObjs[i].SetActive(true);
            }
            else
            {
                m_balloonObjs[i].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_iCurSlidingTimeLevel != PlayerData.Instance.pSlidingTimeLevel)
        {
            // The object at the old level index is the next one to show, e.g. going from level 2
            // to 3 turns on tree 2. When the old level is at or past the array length, only the
            // cached value is updated.
            if (m_iCurSlidingTimeLevel < m_treeObjs.Length)
            {
                m_treeObjs[m_iCurSlidingTimeLevel].SetActive(true);
                ((MainPanel)UIManage.Instance.GetPanel("MainPanel")).ShowChangeEff(m_treeObjs[m_iCurSlidingTimeLevel].transform.position);
            }
            // Caching the new level stops the effect from replaying on the next frame. Each change
            // turns on one object, the one at the old index.
            m_iCurSlidingTimeLevel = PlayerData.Instance.pSlidingTimeLevel;
        }

        if (m_iCurElevatorSpeedLevel != PlayerData.Instance.pElevatorSpeedLevel)
        {
            if (m_iCurElevatorSpeedLevel < m_starObjs.Length)
            {
                m_starObjs[m_iCurElevatorSpeedLevel].SetActive(true);
                ((MainPanel)UIManage.Instance.GetPanel("MainPanel")).ShowChangeEff(m_starObjs[m_iCurElevatorSpeedLevel].transform.position);
            }

            m_iCurElevatorSpeedLevel = PlayerData.Instance.pElevatorSpeedLevel;
        }

        if (m_iCurLineUpTimeLevel != PlayerData.Instance.pLineUpTimeLevel)
        {
            if (m_iCurLineUpTimeLevel < m_balloonObjs.Length)
            {
                m_balloonObjs[m_iCurLineUpTimeLevel].SetActive(true);
                ((MainPanel)UIManage.Instance.GetPanel("MainPanel")).ShowChangeEff(m_balloonObjs[m_iCurLineUpTimeLevel].transform.position);
            }
            m_iCurLineUpTimeLevel = PlayerData.Instance.pLineUpTimeLevel;
        }
    }
}
