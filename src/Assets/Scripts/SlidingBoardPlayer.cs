/*
 * Moves one slider through three phases. It follows the board's points in order, then launches
 * forward off the end in a rising-then-falling arc. On touching an object tagged Water, it pays
 * coins and swims to its leave point. Init must run first, because it fetches the Animator and
 * starts the slide. SlidingBoardManage polls IsEndMovePoint and destroys the slider once it
 * reaches the leave point.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 滑板玩家
/// </summary>
public class SlidingBoardPlayer : MonoBehaviour
{
    /// <summary>
    /// 状态
    /// </summary>
    public enum Status
    {
        Sliding,            // 滑动状态
        Jump,               // 跳起状态
        Leave,              // 离开状态
    }

    /// <summary>
    /// 状态
    /// </summary>
    private Status m_status;

    /// <summary>
    /// 滑动速度
    /// </summary>
    private float m_fSlidingSpeed = 10.0f;

    /// <summary>
    /// 离开速度
    /// </summary>
    private float m_fLeaveSpeed = 9.0f;

    /// <summary>
    /// 跳起移动速度
    /// </summary>
    private float m_fJumpMoveSpeed = 8.0f;

    /// <summary>
    /// 跳起上升速度
    /// </summary>
    private float m_fJumpUpSpeed = 4.0f;

    /// <summary>
    /// 跳起下降速度
    /// </summary>
    private float m_fJumpDownSpeed = 0.5f;


    /// <summary>
    /// 离开点
    /// </summary>
    private Transform m_leavePoint;

    /// <summary>
    /// 滑动点
    /// </summary>
    private List<Transform> m_lstSlidingPoints;

    /// <summary>
    /// 滑动点ID
    /// </summary>
    private int m_iSlidingPointID;

    /// <summary>
    /// 跳动下坠值
    /// </summary>
    private float m_fFallValue;

    /// <summary>
    /// 是否结束移动
    /// </summary>
    private bool m_bEndMovePoint;


    /// <summary>
    /// Taken from the first child in Init, before SetStatus fires the first trigger.
    /// </summary>
    private Animator m_animator;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// The point list needs at least two entries, because the slide starts at point 0 facing point
    /// 1.
    /// </summary>
    public void Init(List<Transform> _lstSlidingPoints, Transform _leavePoint)
    {
        m_animator = transform.GetChild(0).GetComponent<Animator>();

        this.m_lstSlidingPoints = _lstSlidingPoints;
        this.m_leavePoint = _leavePoint;
        this.SetStatus(Status.Sliding);
    }

    /// <summary>
    /// 设置移动速度
    /// </summary>
    public void SetMoveSpeed(float _speed)
    {
        // Leave and jump speeds trail the slide speed, e.g. 6 gives 5 and 4. The rise and fall
        // speeds are left unchanged.
        m_fSlidingSpeed = _speed;
        m_fLeaveSpeed = _speed - 1;
        m_fJumpMoveSpeed = _speed - 2;
    }

    // Update is called once per frame
    void Update()
    {
        float limitSpeed = 0;
        switch (m_status)
        {
            case Status.Sliding:            // 滑动状态  
                {
                    limitSpeed = m_fSlidingSpeed * Time.deltaTime;
                    if (Vector3.Distance(m_lstSlidingPoints[m_iSlidingPointID].position, transform.position) > limitSpeed)
                    {
                        Quaternion lookRotation = Quaternion.LookRotation(m_lstSlidingPoints[m_iSlidingPointID].position - transform.position);
                        // The visible rotation eases toward the target at rate deltaTime × 10,
                        // while the step uses the exact direction, so the path stays on target
                        // during turns.
                        transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * 10.0f);
                        transform.position += lookRotation * new Vector3(0, 0, limitSpeed);
                    }
                    else
                    {
                        m_iSlidingPointID++;
                        if (m_iSlidingPointID >= m_lstSlidingPoints.Count)
                        {
                            SetStatus(Status.Jump);
                        }
                    }
                }
                break;
            case Status.Jump:               // 跳起状态
                {
                    limitSpeed = m_fJumpMoveSpeed * Time.deltaTime;
                    // Vertical motion is a per-frame offset that is not scaled by time. It starts
                    // at 0.08 and drops by 0.5 × deltaTime each frame, e.g. 0.01 at 0.02 s, so the
                    // slider rises for about eight frames and then falls.
                    m_fFallValue -= m_fJumpDownSpeed * Time.deltaTime;
                    // Forward motion keeps the facing the slider had at the end of the slide. The
                    // jump lasts until OnTriggerEnter sees Water.
                    transform.position += transform.rotation * new Vector3(0, 0, limitSpeed);
                    transform.position += new Vector3(0, m_fFallValue, 0);
                }
                break;
            case Status.Leave:              // 离开状态
                {
                    limitSpeed = m_fLeaveSpeed * Time.deltaTime;
                    if (Vector3.Distance(m_leavePoint.position, transform.position) > limitSpeed)
                    {
                        Quaternion lookRotation = Quaternion.LookRotation(m_leavePoint.position - transform.position);
                        transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * 10.0f);
                        transform.position += lookRotation * new Vector3(0, 0, limitSpeed);
                    }
                    else
                    {
                        // Arrival sets the flag. The slider stays in Leave until its owner
                        // destroys it.
                        m_bEndMovePoint = true;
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
    /// 设置状态
    /// </summary>
    public void SetStatus(Status _status)
    {
        this.m_status = _status;
        switch (m_status)
        {
            case Status.Sliding:        // 滑动状态
                {
                    m_iSlidingPointID = 0;
                    // Starts at point 0 facing point 1 and clears the end flag.
                    transform.position = m_lstSlidingPoints[0].position;
                    transform.rotation = Quaternion.LookRotation(m_lstSlidingPoints[1].position - transform.position);
                    m_bEndMovePoint = false;

                    m_animator.SetTrigger("Down");
                }
                break;
            case Status.Jump:           // 跳起状态
                {
                    // Initial upward offset per frame: 4 × 0.02 = 0.08 units.
                    m_fFallValue = m_fJumpUpSpeed * 0.02f;
                }
                break;
            case Status.Leave:          // 离开状态
                {
                    m_animator.SetTrigger("Swim");

                    float temp = PlayerData.Instance.pLineUpTicketLevel;
                    int money = 0;
                    // Counts how many times 3 fits into the ticket level, e.g. 7 gives 2 (7→4→1),
                    // and 0 to 2 give 0.
                    while (true)
                    {
                        temp -= 3;
                        if (temp < 0)
                        {
                            break;
                        }
                        money++;
                    }
                    
                    // The amount is truncated to int before the double-coin check, so doubling
                    // applies to the whole-number amount.
                    int itemMoney = (int)(Formula.Calculate(money, 10, 1.2f, 3));

                    if (RefreshUpdateData.Instance.IsDoubleMoney())
                    {
                        itemMoney *= 2;
                    }

                    // Money is saved at once, before the effect and sound play.
                    PlayerData.Instance.pMoney += itemMoney;
                    PlayerData.Instance.Save();
                    ((MainPanel)UIManage.Instance.GetPanel("MainPanel")).ShowWaterCoinEff(transform.position, Formula.GetStringMoney(itemMoney));
                    SEHAudioManager.Instance.PlayAudio("AIdong", false, true, AudioType.Sound);
                }
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Touching a collider tagged Water starts the leave phase and its payout.
        if (other.transform.tag == "Water")
        {
            SetStatus(Status.Leave);
        }
    }
}
