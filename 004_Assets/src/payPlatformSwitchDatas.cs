/*
 * Keeps the latest payment-channel switch list from each loop-update event and reports which
 * Android channels are enabled. On the IOS platform, when the update reports an iOS review and the
 * server URL contains "8089", the iOS WeiXin entry is marked disabled in the stored list.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Extend;

public class PayPlatformSwitchData : RyDataBase
{
    [ThreadStatic]
    private static PayPlatformSwitchData _instance;

    private List<Dto_PayPlatformSwitch> payPlatformSwitcheList;
    public static PayPlatformSwitchData Instance
    {

        get
        {
            return _instance ?? (_instance = new PayPlatformSwitchData());
        }

    }
    public PayPlatformSwitchData()
    {

    }
    protected override void InitData()
    {

    }
    protected override void RegisterCareEvent()
    {
        this.ExWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);
    }
    void OnLoopUpdate(RyEventData eventData)
    {
        DtoLoopUpdate dto = eventData.Data as DtoLoopUpdate;
        // The list is kept by reference, so setting IsAble below changes the entry held here.
        payPlatformSwitcheList = dto.PayPlatformSwitchList;
        if ((Implement.PayManager.Instance.CurrentPlatform == Dto_PayPlatform.IOS) && dto.isIOSReviewing && RyAppDataModel.ServerUrl.Contains("8089")) 
        {
            int index = payPlatformSwitcheList.FindIndex(item => item.PayPlatform.Equals(Com.Dorvilio.Model.McProtobufMessage.Dto_PayPlatform.IOS.ToString()) && item.PayChannel.Equals(Dto_PayChannel.WeiXin.ToString()));
            if (index != -1)
            {
                //设置为不可用
                payPlatformSwitcheList[index].IsAble = 0;
                RyDebuger.LogError("@@@@@ ios平台下成功屏蔽微信支付功能 @@@@");
            }
        }
    }

    /// <summary>
    /// 获取所有可用的Android的支付渠道
    /// </summary>
    public List<Dto_PayChannel> GetAbleChannels()
    {
        // Platform and channel are compared as enum names held in strings, and IsAble 1 means
        // enabled; for example, a row "Android"/"WeiXin" with IsAble 1 yields
        // Dto_PayChannel.WeiXin.
        List<Dto_PayPlatformSwitch> list = payPlatformSwitcheList.FindAll(pay => pay.IsAble == 1 && pay.PayPlatform.Equals(Dto_PayPlatform.Android.ToString()));
        if (list.Count == 0)
            return new List<Dto_PayChannel>();
        else
           return list.Select(an => (Dto_PayChannel)Enum.Parse(typeof(Dto_PayChannel), an.PayChannel)).ToList();
    }
}
