/*
 * Walks a character toward whichever Transform SetTarget last gave it, playing a run animation
 * while it moves and an idle one when it arrives. IsGotoTarget reports arrival at the current
 * target. IsEndMovePoint becomes true only after SetEndStatus has been called and the character
 * then stands at its target.
 */
using UnityEngine;

public class LineUpPlayer : MonoBehaviour
{

    /// <summary>
    /// 移动速度
    /// </summary>
    private float m_fMoveSpeed = 10.0f;

    /// <summary>
    /// 目标点
    /// </summary>
    private Transform m_target;
    
    private bool m_bEndStatus;
    
    /// <summary>
    /// 是否结束移动
    /// </summary>
    private bool m_bEndMovePoint;
    
    /// <summary>
    /// 是否到达目标点
    /// </summary>
    private bool m_bGotoTarget;


    private Animator m_animator;

    private bool m_bIsRun;

    public bool pEndStatus
    {
        get
        {
            return m_bEndStatus;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        m_bEndMovePoint = false;
        m_bGotoTarget = false;

        // The Animator is taken from the first child object.
        m_animator = transform.GetChild(0).GetComponent<Animator>();
        m_bIsRun = false;
    }

    public void Init(Transform _target)
    {

    }

    /// <summary>
    /// 设置移动速度
    /// </summary>
    public void SetMoveSpeed(float _speed)
    {
        m_fMoveSpeed = _speed;
    }


    /// <summary>
    /// 设置目标点位置
    /// </summary>
    public void SetTarget(Transform _target)
    {
        this.m_target = _target;
        this.m_bGotoTarget = false;
    }

    public void SetEndStatus()
    {
        this.m_bEndStatus = true;
    }

    /// <summary>
    /// 是否结束到达目标点
    /// </summary>
    /// <returns></returns>
    public bool IsEndMovePoint()
    {
        return this.m_bEndMovePoint;
    }

    public bool IsGotoTarget()
    {
        return this.m_bGotoTarget;
    }
    
    /// <summary>
    /// A target must be set before the first frame, because m_target is read every frame.
    /// </summary>
    void Update()
    {
        float limitSpeed = m_fMoveSpeed * Time.deltaTime;
        if (Vector3.Distance(transform.position, m_target.position) > limitSpeed)
        {
            transform.rotation = Quaternion.LookRotation(m_target.position - transform.position);
            transform.position += transform.rotation * new Vector3(0, 0, limitSpeed);
            // m_bIsRun makes each trigger fire once per switch between moving and standing, not on
            // every frame.
            if (m_bIsRun == false)
            {
                m_animator.SetTrigger("Run");
                m_bIsRun = true;
            }
        }
        else
        {
            m_bGotoTarget = true;
            if (m_bIsRun)
            {
                m_animator.SetTrigger("Idle1");
                m_bIsRun = false;
            }
            // End status counts only once the target is reached. m_bEndMovePoint is never cleared
            // afterwards, not even by SetTarget.
            if (m_bEndStatus)
            {
                m_bEndMovePoint = true;
            }
        }
    }
}
