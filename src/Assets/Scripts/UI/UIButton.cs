/*
 * Turns a UI object into a button by implementing the EventSystem pointer interfaces. A press
 * shrinks it to 0.9 scale and a release restores it, each tween taking 0.3 s with DOTween and each
 * calling an optional delegate. A click calls onClick first and then plays the sound chosen by
 * m_audioType.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;
    /// <summary>
    /// 是否有缩放效果
    /// </summary>
    public bool isScale = true;
    /// <summary>
    /// 音效类型
    /// </summary>
    public enum AudioType
    {
        None,
        Button,
        Button1
    }
    /// <summary>
    /// Defaults to Button, so every UIButton plays the "button" sound unless SetAudioType changes
    /// it. None and Button1 play nothing.
    /// </summary>
    private AudioType m_audioType = AudioType.Button;

    void OnEnable()
    {
    }

    /// <summary>
    /// 设置声音源类型
    /// </summary>
    /// <param name="_type"></param>
    public void SetAudioType(AudioType _type)
    {
        m_audioType = _type;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isScale)
            transform.DOScale(0.9f, 0.3f);

        if (onDown != null)
            onDown(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isScale)
            transform.DOScale(1f, 0.3f);
        if (onUp != null)
            onUp(gameObject);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
            onClick(gameObject);

        switch (m_audioType)
        {
            case AudioType.None:
                break;
            case AudioType.Button:
                // global:: selects the AudioType outside this class, because the nested enum of
                // the same name would otherwise shadow it.
                SEHAudioManager.Instance.PlayAudio("button", false, true, global::AudioType.Sound);
                break;
            case AudioType.Button1:

                break;
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
    }

    /// <summary>
    /// The bind methods replace the delegate instead of combining it, so only the last bound
    /// handler runs.
    /// </summary>
    public virtual void OnBindEventClick(VoidDelegate vd)
    {
        onClick = vd;
    }

    public virtual void OnBindEventDown(VoidDelegate vd)
    {
        onDown = vd;
    }

    public virtual void OnBindEventUp(VoidDelegate vd)
    {
        onUp = vd;
    }
}
