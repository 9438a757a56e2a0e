using UnityEngine;

/// <summary>
/// UI界面基类
/// </summary>
public class UIBase : MonoBehaviour
{
    /// <summary>
    /// 是否已经初始化
    /// </summary>
    protected bool m_bIsInit;

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init() { }

    /// <summary>
    /// 显示
    /// </summary>
    public virtual void Show()
    {
        // UIManage receives this GameObject's name before activation, so renaming the object
        // changes what is passed.
        UIManage.Instance.ResetParent(gameObject.name);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
