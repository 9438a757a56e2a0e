/*
 * Background panel shown and hidden by UICommunicator ad codes 1002 and 1003; its return button
 * hides it and notifies SystemCaller with an empty string.
 */
using UnityEngine;
using DG.Tweening;

public class AdvBGPanel : UIBase
{
    //返回按钮
    private UIButton m_btnReturn;

    public override void Init()
    {
        base.Init();

        m_btnReturn = transform.Find("BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
    }

    public void ClickBtn(GameObject _obj)
    {
        Hide();
        SystemCaller.Instance.AdvPanelCloseCallBack(string.Empty);
    }

    private void Update()
    {
    }
}
