/*
 * Plays background music on a single AudioSource and sound effects on a growing pool of sources,
 * all on one object that is created on first use and kept across scene loads. Clips are cached by
 * name, either all at once by AdvanceResLoad or on first play, and each play is gated by
 * PlayerData's music or sound switch. Muting only silences sources, which keep playing, and new
 * sources take over the stored mute flag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音类型
/// </summary>
public enum AudioType
{
    BgMusic,        // 背景音乐
    Sound,          // 音效
}

/// <summary>
/// 声音管理，第一次使用时创建，切换场景时不销毁
/// </summary>
public class SEHAudioManager : MonoBehaviour
{
    private static SEHAudioManager mInstance = null;

    public static SEHAudioManager Instance
    {
        get
        {
            // DontDestroyOnLoad keeps the object, its sources and the clip cache through scene
            // changes.
            if (mInstance == null)
            {
                GameObject obj = new GameObject("SEHAudioManager");
                DontDestroyOnLoad(obj);
                mInstance = obj.AddComponent<SEHAudioManager>();
            }
            return mInstance;
        }
    }

    // 已加载的声音
    private Dictionary<string, AudioClip> m_dicClips = new Dictionary<string, AudioClip>();
    // 背景音乐
    private AudioSource m_bgSource;
    // 音效
    private List<AudioSource> m_lstSoundSources = new List<AudioSource>();
    // 是否静音
    private bool m_bIsMute;

    /// <summary>
    /// 提前载入声音
    /// </summary>
    public void AdvanceResLoad()
    {
        foreach (AudioClip clip in Resources.LoadAll<AudioClip>("Audio"))
        {
            m_dicClips[clip.name] = clip;
        }
    }

    /// <summary>
    /// 播放声音，音乐或音效关闭时不播放
    /// </summary>
    /// <param name="_name">Resources/Audio下的名字</param>
    /// <param name="_isLoop">是否循环</param>
    /// <param name="_isRepeat">正在播放时是否再播一次</param>
    /// <param name="_type">声音类型</param>
    public void PlayAudio(string _name, bool _isLoop, bool _isRepeat, AudioType _type)
    {
        // The switches are read on every call, so turning one off only blocks new plays; sources
        // already playing are not stopped here.
        int isOpen = _type == AudioType.BgMusic ? PlayerData.Instance.pMusic : PlayerData.Instance.pSound;
        if (isOpen == 0 || (!_isRepeat && IsAudioPlaying(_name)))
        {
            return;
        }
        if (!m_dicClips.ContainsKey(_name))
        {
            m_dicClips[_name] = Resources.Load<AudioClip>("Audio/" + _name);
        }

        // BgMusic always reuses one source, so a new background clip replaces whatever it was
        // playing.
        AudioSource source = m_bgSource;
        if (_type == AudioType.Sound)
        {
            // Effects take the first idle pooled source, and another is added only when all are
            // busy, so three overlapping Tap plays leave three sources.
            source = m_lstSoundSources.Find(item => !item.isPlaying);
        }
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            if (_type == AudioType.BgMusic)
            {
                m_bgSource = source;
            }
            else
            {
                m_lstSoundSources.Add(source);
            }
        }
        source.clip = m_dicClips[_name];
        source.loop = _isLoop;
        // Applying the stored flag keeps sounds started during mute silent as well.
        source.mute = m_bIsMute;
        source.Play();
    }

    /// <summary>
    /// 声音是否正在播放
    /// </summary>
    public bool IsAudioPlaying(string _name)
    {
        if (m_bgSource != null && m_bgSource.isPlaying && m_bgSource.clip.name == _name)
        {
            return true;
        }
        return m_lstSoundSources.Exists(item => item.isPlaying && item.clip.name == _name);
    }

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public void StopBackground()
    {
        if (m_bgSource != null)
        {
            m_bgSource.Stop();
        }
    }

    /// <summary>
    /// 全部静音
    /// </summary>
    public void MuteAllAudio(bool _isMute)
    {
        m_bIsMute = _isMute;
        if (m_bgSource != null)
        {
            m_bgSource.mute = _isMute;
        }
        foreach (AudioSource source in m_lstSoundSources)
        {
            source.mute = _isMute;
        }
    }
}
