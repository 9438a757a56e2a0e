/*
 * Panel that starts the double-money effect through RefreshUpdateData, optionally after an ad, and
 * shows the remaining time while it runs. Clicks are routed through ClickBtn, and the effect is
 * started in AdvCallBack, either directly or after UICommunicator receives ad code 1000.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetMoneyPanel : UIBase 
{

    //返回按钮
    private UIButton m_btnReturn;
    //BtnLook
    private UIButton m_btnLook;

    private Text m_textTime;
    public override void Init()
    {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnLook = transform.Find("BG1/Btn").gameObject.AddComponent<UIButton>();
        m_btnLook.OnBindEventClick(ClickBtn);

        m_textTime = transform.Find("BG1/TextTime").GetComponent<Text>();
    }

    public void ClickBtn(GameObject _obj)
    {
        if(m_btnReturn.gameObject == _obj)
        {
            Hide();
        }
        else if(m_btnLook.gameObject == _obj)
        {
            //点击显示广告
            if(SystemCaller.Instance.IsAdvCallBack() == 1)
            {
                SystemCaller.Instance.ShowAdvCallBack("1000");
            }
            else
            {
                AdvCallBack();
            }
        }
    }
    public void AdvCallBack()
    {
        //调用刷新接口
        RefreshUpdateData.Instance.OpenDoubleMoney();
        Hide();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void Update()
    {
        //获取翻倍剩余时间
        float doubleMoneyTime = RefreshUpdateData.Instance.GetDoubleMoneyTime();
        // A remaining time of -1 means no doubling is running, so the button is offered; otherwise
        // the button is hidden and the formatted countdown is shown instead.
        if(doubleMoneyTime == -1)
        {
            m_btnLook.gameObject.SetActive(true);
            m_textTime.gameObject.SetActive(false);
        }
        else
        {
            m_btnLook.gameObject.SetActive(false);
            m_textTime.gameObject.SetActive(true);
            m_textTime.text = Formula.GetStringTime(doubleMoneyTime);
        } 
    }
}
