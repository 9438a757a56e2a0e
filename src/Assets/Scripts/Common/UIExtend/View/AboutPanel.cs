/*
 * Panel with a single return button whose click hides it; Init must run first to attach the
 * UIButton to the BtnReturn child.
 */
using UnityEngine;

public class AboutPanel : UIBase
{
    //返回按钮
    private UIButton m_btnReturn;
    public override void Init()
    {
        base.Init();

        m_btnReturn = transform.Find("BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
    }

    private void ClickBtn(GameObject _obj)
    {
        Hide();
    }

    private void Update()
    {

    }
}
