/*
 * Handles the WeChat pay result string: it reads the stored PrepayId, reports success or failure
 * to the server with WxPay_RequestVerifyOrder, and then handles the verify reply in OnSuccess or
 * OnError.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.Net;
using Rycommon.Debug;
using Rycommon.BaseType.InheritEnum;
using UnityEngine;
using Share_mc.Protocol;
using Rycommon;

public class WxPayCallBack_Mono : MonoBehaviour
{
    private WxPayCallBack_Mono()
    {
    }

    public void WeChatPayCallBack(string arg1)
    {
       RyDebuger.LogError("微信支付回调：" + arg1);
        string prepayId = RyAbsFrame.GetRyData<ExtraData>().GetData<string>("PrepayId");
        string[] arr1 = arg1.Split(';');
        // arg1 is split on ';' and then '=': for "a=0;b=x" the code is 0, and for "a=-1;b=x" it is
        // -1 with message "x"; a missing part or a non-number throws.
        int errorCode = int.Parse(arr1[0].Split('=')[1]);
        if (errorCode == 0)
        {
            RyDebuger.LogError(string.Format("本地存放的当前PrePayId：【{0}】", prepayId));
            RyAbsProtocol.Init(McLogicCode.WxPay_RequestVerifyOrder)
                .AppendData("PrepayId", prepayId)
                .AppendData("PayStageCode", true)
                .SendProtocol(OnSuccess);
        }
        else
        {
            string msg = arr1[1].Split('=')[1];
            RyAbsProtocol.Init(McLogicCode.WxPay_RequestVerifyOrder)
                .AppendData("PrepayId", prepayId)
                .AppendData("PayStageCode", false)
                .AppendData("ErrorCode", errorCode.ToString())
                .AppendData("ErrorDesc", msg)
                .SendProtocol(OnError);
        }
    }

    void OnSuccess(RyAbsProtocol protocol)
    {
        if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
        {
            RyDebuger.LogError("这次交易非常成功");
            DtoSeenGoods dtoSeenGoods = protocol.GetMessage<DtoSeenGoods>();
            // Goods from the reply are stored before the show-goods view is opened.
            RyAbsFrame.GetRyData<GetGoodsData>().AddSeenGoods(dtoSeenGoods);
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenShowGetGoods);
        }
        else if (protocol.ErrorCode == McErrorCode.WxPay_WaitingWXNotify.Value)
        {
            RyDebuger.LogError("这次交易服务器还没有完成");
        }
    }

    void OnError(RyAbsProtocol protocol)
    {
        // Only a success reply is logged, and other codes are ignored.
        if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
        {
            RyDebuger.LogError("客户端错误已经上报客户端");
        }
    }
}
