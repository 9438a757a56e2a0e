/*
 * Receives string messages, validates gift codes and routes advertisement result codes to UI
 * panels. The component registers itself as the static Instance in Start and survives scene loads,
 * so Instance stays null until that Start has run. Gift strings go through isGiftUseful before
 * ActionPackageSendCoods parses them, and ad codes are mapped to panels fetched from UIManage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UICommunicator : MonoBehaviour
{
    private static UICommunicator mInstance = null;

    //单例获取UICommunicator的实例
    public static UICommunicator Instance
    {
        get
        {
            return mInstance;
        }
    }
    //------------------礼包参数--------------

    //静止gift的dictionary
    private static Dictionary<string, int> mGifts = null;

    void Start()
    {
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);

    }

    public void ActivityGift(string str)
    {
        if (!isGiftUseful(str))//判断礼包是否合法
        {
            return;
        }
        // Only reached for "id:count" strings that passed validation, so the parse below cannot
        // fail.
        ActionPackageSendCoods(str);//跳转到礼包
    }
    //-------------------礼包动作-----------------
    public void ActionPackageSendCoods(string str)
    {
        string[] giftNumbers = str.Split(':');
        Dictionary<int, int> gifts = new Dictionary<int, int>();
        // Index 0 is the gift id and index 1 the count, e.g. "1000:3" gives key 1000 with value 3.
        gifts.Add(int.Parse(giftNumbers[0]), int.Parse(giftNumbers[1]));
    }
    //判断是否是数字


    private bool isNumeric(string s)
    {
        bool isNumeric = true;
        try
        {
            // Any parse failure counts as not numeric, including values beyond the int range such
            // as "99999999999".
            int.Parse(s);
        }
        catch
        {
            isNumeric = false;
        }
        return isNumeric;
    }
    //判断用户礼包是否正确
    private bool isGiftUseful(string str)
    {
        string[] list = str.Split(':');
        if (list == null || list.Length != 2 || !isNumeric(list[0]) || !isNumeric(list[1]))
        {
            return false;
        }
        int id = int.Parse(list[0]);
        // Only gift id 1000 is accepted: "1000:5" passes, while "1001:5" and "1000" (one part)
        // fail.
        if (id != 1000)
        {
            return false;
        }
        return true;
    } 
    //礼包结束

    //广告回调
    public void ADCallBack(string str)
    {
        switch (str)
        {
            // Code 1000 finishes the GetMoneyPanel reward, and 1002 and 1003 show and hide the ad
            // background; the other listed codes and any unknown code do nothing.
            case "1000":
                ((GetMoneyPanel)UIManage.Instance.GetPanel("GetMoneyPanel")).AdvCallBack();
                break;
            case "1001":
                break;
            case "1002":
                UIManage.Instance.GetPanel("AdvBGPanel").Show();
                break;
            case "1003":
                UIManage.Instance.GetPanel("AdvBGPanel").Hide();
                break;
            case "1004":
                break;
            case "1005":
                break;
            case "1006":
                break;
        }
    }
}
