/*
 * Drives one elevator car through a fixed cycle: it starts at the first up point, walks the up
 * points in order, waits briefly, then walks the down points and stays at the last one. Init must
 * run first, because it stores both point lists and places the car. Passengers leave during the
 * wait: the car hides its rider models and adds the count last set by ShowModel to the
 * sliding-board queue, which it reaches through SceneManage.Instance. The owner polls
 * IsEndMovePoint to learn that the down run is over.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 电梯玩家
/// </summary>
public class ElevatorPlayer : MonoBehaviour
{

    /// <summary>
    /// 状态
    /// </summary>
    public enum Status
    {
        Up,             // 上升状态
        Down,           // 下降状态
        Wait,           // 等待状态
    }
    private Status m_status;

    private GameObject m_model1;
    private GameObject m_model2;
    private GameObject m_model3;


    /// <summary>
    /// 移动速度
    /// </summary>
    private float m_fSpeed = 8.0f;

    /// <summary>
    /// 上升点
    /// </summary>
    private List<Transform> m_lstUpPoints;
    /// <summary>
    /// 下降点
    /// </summary>
    private List<Transform> m_lstDownPoints;

    /// <summary>
    /// 当前点ID
    /// </summary>
    private int m_iPointID;

    /// <summary>
    /// 当前更新时间
    /// </summary>
    private float m_fUpdateTime;

    /// <summary>
    /// 是否结束上升状态
    /// </summary>
    private bool m_bEndMovePoint;

    /// <summary>
    /// People count last passed to ShowModel. At the top of the up run this number is added to the
    /// sliding-board queue, so it is 0 unless ShowModel ran before then.
    /// </summary>
    private int m_iCurPeopleCount;

    /// <summary>
    /// Only one of these children is turned on, chosen in Init from the saved manned level.
    /// </summary>
    private GameObject m_mannedObj1;
    private GameObject m_mannedObj2;
    private GameObject m_mannedObj3;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_lstUpPoints"></param>
    /// <param name="_lstDownPoints"></param>
    public void Init(List<Transform> _lstUpPoints, List<Transform> _lstDownPoints)
    {
        m_model1 = transform.Find("1").gameObject;
        m_model2 = transform.Find("2").gameObject;
        m_model3 = transform.Find("3").gameObject;

        m_mannedObj1 = transform.Find("cj_dianti1").gameObject;
        m_mannedObj2 = transform.Find("cj_dianti2").gameObject;
        m_mannedObj3 = transform.Find("cj_dianti3").gameObject;

        // The lists must be stored before SetStatus(Up), which reads m_lstUpPoints[0] to place the
        // car, so an empty up list fails there.
        this.m_lstUpPoints = _lstUpPoints;
        this.m_lstDownPoints = _lstDownPoints;
        this.SetStatus(Status.Up);
        m_bEndMovePoint = false;

        m_mannedObj1.SetActive(false);
        m_mannedObj2.SetActive(false);
        m_mannedObj3.SetActive(false);

        // Level 0 picks the first object and 1 the second. Any other value, including negatives or
        // levels above 2, picks the third.
        switch (PlayerData.Instance.pElevatorMannedLevel)
        {
            case 0:
                m_mannedObj1.SetActive(true);
                break;
            case 1:
                m_mannedObj2.SetActive(true);
                break;
            default:
                m_mannedObj3.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 设置移动速度
    /// </summary>
    public void SetMoveSpeed(float _speed)
    {
        this.m_fSpeed = _speed;
    }

    public void ShowModel(int _count)
    {
        m_model1.SetActive(false);
        m_model2.SetActive(false);
        m_model3.SetActive(false);

        // Shows the first _count models, e.g. 2 shows models 1 and 2. Values outside 0 to 3 leave
        // every model hidden, but the value is still stored as the count.
        switch (_count)
        {
            case 0:
                break;
            case 1:
                m_model1.SetActive(true);
                break;
            case 2:
                m_model1.SetActive(true);
                m_model2.SetActive(true);
                break;
            case 3:
                m_model1.SetActive(true);
                m_model2.SetActive(true);
                m_model3.SetActive(true);
                break;
        }
        m_iCurPeopleCount = _count;
    }

    // Update is called once per frame
    void Update()
    {
        // Distance covered this frame, e.g. speed 8 at 0.02 s per frame gives 0.16 units.
        float limitSpeed = m_fSpeed * Time.deltaTime;
        switch (this.m_status)
        {
            case Status.Up:             // 上升状态
                {
                    // 移动
                    if (Vector3.Distance(m_lstUpPoints[m_iPointID].position, transform.position) > limitSpeed)
                    {
                        Quaternion lookRotation = Quaternion.LookRotation(m_lstUpPoints[m_iPointID].position - transform.position);
                        // Rotating (0,0,step) by the look rotation gives a vector of length step
                        // that points at the target, so the car's own rotation is never changed.
                        transform.position += lookRotation * new Vector3(0, 0, limitSpeed);
                    }
                    else
                    {
                        m_iPointID++;
                        if (m_iPointID >= m_lstUpPoints.Count)
                        {
                            SetStatus(Status.Wait);
                        }
                    }
                }
                break;
            case Status.Down:           // 下降状态
                {
                    // 移动
                    if (Vector3.Distance(m_lstDownPoints[m_iPointID].position, transform.position) > limitSpeed)
                    {
                        Quaternion lookRotation = Quaternion.LookRotation(m_lstDownPoints[m_iPointID].position - transform.position);
                        transform.position += lookRotation * new Vector3(0, 0, limitSpeed);
                    }
                    else
                    {
                        m_iPointID++;
                        if (m_iPointID >= m_lstDownPoints.Count)
                        {
                            m_bEndMovePoint = true;
                            // Clamping keeps the index valid, so later frames keep comparing
                            // against the last point and the car stays there.
                            m_iPointID = m_lstDownPoints.Count - 1;   // 停在最后一个点
                        }
                    }
                }
                break;
            case Status.Wait:           // 等待状态
                {
                    m_fUpdateTime += Time.deltaTime;
                    // After 0.6 seconds of waiting, the car jumps to the first down point.
                    if (m_fUpdateTime >= 0.6f)
                    {
                        SetStatus(Status.Down);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 是否结束移动
    /// </summary>
    public bool IsEndMovePoint()
    {
        return m_bEndMovePoint;
    }


    /// <summary>
    /// Entering Up or Down teleports the car to the first point of that list. Entering Wait hides
    /// the rider models and passes m_iCurPeopleCount to the sliding-board queue, which happens once
    /// per up run.
    /// </summary>
    private void SetStatus(Status _status)
    {
        this.m_status = _status;
        this.m_fUpdateTime = 0;
        this.m_iPointID = 0;

        switch (this.m_status)
        {
            case Status.Up:
                {
                    this.transform.position = m_lstUpPoints[0].position;
                }
                break;
            case Status.Down:
                {
                    this.transform.position = m_lstDownPoints[0].position;
                }
                break;
            case Status.Wait:
                {
                    m_model1.SetActive(false);
                    m_model2.SetActive(false);
                    m_model3.SetActive(false);
                    SceneManage.Instance.m_slidingBoardManage.AddWaitPeople(m_iCurPeopleCount);
                }
                break;
        }
    }
}
