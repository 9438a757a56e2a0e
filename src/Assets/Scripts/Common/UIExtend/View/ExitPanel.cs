/*
 * Quit confirmation dialog: return just hides it, and yes hides it and quits the application.
 */
using UnityEngine;

public class ExitPanel : UIBase
{
    //返回按钮
    private UIButton m_btnReturn;
    //是的按钮
    private UIButton m_btnYes;
    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);

        m_btnYes = transform.Find("BG1/BtnYes").gameObject.AddComponent<UIButton>();
        m_btnYes.OnBindEventClick(ClickBtn);
    }

    /// <summary>
    /// Both buttons share this handler, so the clicked object is compared with each button to pick
    /// the action.
    /// </summary>
    public void ClickBtn(GameObject _obj)
    {
        if(m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
        else if(m_btnYes.gameObject == _obj )
        {
            Hide();
            Application.Quit();
        }
    }

    private void Update()
    {
    }
}
