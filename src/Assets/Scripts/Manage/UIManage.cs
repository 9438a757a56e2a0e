/*
 * Holds the UI root that survives scene loads, its UI camera and one instance per panel name.
 * GetPanel builds a panel from Prefabs/UI on first request, parents it under the root, runs its
 * Init and hides it; later requests return the same instance. ILoadResPanel is a coroutine that
 * spreads that creation over frames while filling the loading bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理，挂在MainScene的UI根节点上，切换场景时不销毁
/// </summary>
public class UIManage : MonoBehaviour
{
    private static UIManage mInstance = null;

    public static UIManage Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// UI相机
    /// </summary>
    public Camera pCamera2D
    {
        get;
        private set;
    }

    /// <summary>
    /// 已加载的界面
    /// </summary>
    private Dictionary<string, UIBase> m_dicPanels = new Dictionary<string, UIBase>();

    void Awake()
    {
        mInstance = this;
        // A child named UICamera with a Camera must already exist when Awake runs.
        pCamera2D = transform.Find("UICamera").GetComponent<Camera>();
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 获取界面，未加载时从Resources载入、初始化并隐藏
    /// </summary>
    public UIBase GetPanel(string _name)
    {
        UIBase panel;
        if (!m_dicPanels.TryGetValue(_name, out panel))
        {
            GameObject obj = Instantiate(Resources.Load("Prefabs/UI/" + _name)) as GameObject;
            obj.name = _name;
            obj.transform.SetParent(transform, false);
            panel = obj.GetComponent<UIBase>();
            m_dicPanels.Add(_name, panel);
            panel.Init();
            // Hidden only after Init, so Init runs while the panel is active.
            obj.SetActive(false);
        }
        return panel;
    }

    /// <summary>
    /// 每帧载入一个界面，共占载入进度的50
    /// </summary>
    public IEnumerator ILoadResPanel(List<string> _lstNames)
    {
        LoadingPanel loadingPanel = GetPanel("LoadingPanel") as LoadingPanel;
        for (int i = 0; i < _lstNames.Count; i++)
        {
            // Yields before each panel, so with five names one panel appears per frame and each
            // adds 10, 50 in total; an empty list adds nothing.
            yield return 0;
            GetPanel(_lstNames[i]);
            loadingPanel.AddFillAmount(50.0f / _lstNames.Count);
        }
    }

    /// <summary>
    /// 界面显示在最上层
    /// </summary>
    public void ResetParent(string _name)
    {
        // The panel must have been loaded through GetPanel first, or the lookup throws
        // KeyNotFoundException.
        m_dicPanels[_name].transform.SetAsLastSibling();
    }
}
