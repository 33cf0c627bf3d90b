using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Rycommon.Manager;
using Velmelor.Manager;
using Rycommon.Event;
using Velmelor.Net;
using Velmelor.Frame;
using Velmelor.Extend;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Share_mc.Protocol;
using Velmelor.Data;
using Rycommon;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Implement
{
    public sealed class PayManager : RyAbsManager
    {
        private static readonly Dictionary<string, string> defualtHeader=new Dictionary<string,string>
        {
            { "Content-Type", "application/x-www-form-urlencoded" }
        };
        private const string WXPAY_SERVER_URL="http://www.quavavia.example:8088/wxpay.ashx";
        [ThreadStatic]
        private static PayManager _instance;
        private PayPlatformSwitchData payPlatformSwitchData;
        private PurchaseManager purchaseManager;
        private readonly MultiKeyDictionary<Dto_PayPlatform, Dto_PayChannel, Action<DtoExchangeRecord>> PayActionDic;
        public Dto_PayPlatform CurrentPlatform;
        private StaticShopData shopData;
        private DtoExchangeRecord CurrentGoods;
        private Dictionary<int, string> IOSProductIdDic;
        private bool isReviewing;
        
        private PayManager()
        {
            this.payPlatformSwitchData = RyAbsFrame.GetRyData<PayPlatformSwitchData>();
            PayActionDic = new MultiKeyDictionary<Dto_PayPlatform, Dto_PayChannel, Action<DtoExchangeRecord>>();
            shopData = RyAbsFrame.GetRyData<StaticShopData>();
            IOSProductIdDic = new Dictionary<int, string>
            {
                { 7,"pc.Intellect.6CNY"},
                { 8,"pc.Intellect.18CNY"},
                { 9,"pc.Intellect.50CNY"},
                { 13,"pc.Intellect.188.0CNY"},
                { 1,"pc.Stamina.3.0CNY"},
                { 2,"pc.Stamina.12.0CNY"},
                { 3,"pc.Stamina.25.0CNY"},
            };
        }

        public static PayManager Instance {
            get {
                return _instance ?? (_instance = new PayManager());
            }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetManager<PayManager>())
            {
                var manager = Instance;
                manager.Init();
                RyAbsFrame.SetRyManager<PayManager>(manager);
            }
            else
            {
                RyDebuger.Log("{0} is Inited".ExFormatV(Instance));
            }
        }
        public bool isIOSReviewingForTestServer {
            get { return isReviewing && CurrentPlatform == Dto_PayPlatform.IOS && RyAppDataModel.ServerPort==8089; }
        }

        protected override void RegisterCareEvent()
        {
            
            GetCurrentPlattform();
            InitPayDic();
            this.ExWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);
        }

        void GetCurrentPlattform()
        {
            
#if UNITY_EDITOR
            CurrentPlatform = Dto_PayPlatform.Editor;
#elif UNITY_ANDROID
            CurrentPlatform = Dto_PayPlatform.Android;
#elif UNITY_IPHONE
            CurrentPlatform=Dto_PayPlatform.IOS;
#endif
        }

        void OnLoopUpdate(RyEventData eventData)
        {
            var loop = eventData.Data as DtoLoopUpdate;
            isReviewing = loop.isIOSReviewing;
        }

        private void InitPayDic()
        {
            PayActionDic.Add(Dto_PayPlatform.Android, new Dictionary<Dto_PayChannel, Action<DtoExchangeRecord>>(){
                {Dto_PayChannel.WeiXin,Instance.FakeRequestWxPay},
            });
            PayActionDic.Add(Dto_PayPlatform.IOS, new Dictionary<Dto_PayChannel, Action<DtoExchangeRecord>>(){
                {Dto_PayChannel.WeiXin,RequestWxPay_IOS},
                {Dto_PayChannel.Apple,Instance.IosPay_NoSerVerValidate},
            });
        }

        /// <summary>
        /// 商城界面统一发起支付
        /// </summary>
        public void RequestPay(DtoExchangeRecord goods)
        {
            if (CurrentPlatform == Dto_PayPlatform.Editor)
            {
                "编辑器下暂时放行".LogError();
                return;
            }
            if (payPlatformSwitchData == null)
            {
                "居然是这个空  不科学！".LogError();
            }
            var list=payPlatformSwitchData.GetAbleChannels();
            ("现有的支付list长度：" + (list == null ? 0 : list.Count)).LogError();
            if (list == null || list.Count==0)
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "商城购买功能尚未启用。");
            }
            else if (list.Count == 1)
            {
                PayActionDic[CurrentPlatform][list[0]](goods);
            }
            else
            {
                CurrentGoods = goods;
                this.ExIssueEvent(EventCode.View_OpenPayChannelChoose, list);
            }
        }

        public void ChoosePayChannel(Dto_PayChannel channel)
        {
            PayActionDic[CurrentPlatform][channel](CurrentGoods);
        }

        /// <summary>
        /// 发送看过的
        /// </summary>
        public void SendHaveSeen(List<DtoSeenGoods> list)
        {
            if (list == null)
            {
                return;
            }
            McLogicCode.WxPay_HaveSeenOrders.Init(list)
            .SendProtocol((protocol) =>
            {
                if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    string str = list.Aggregate<DtoSeenGoods, string>(string.Empty, (current, p) => current + "  " + p);
                    RyDebuger.LogError("已经看过的：" + str);
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = protocol.GetMessage<DtoUserExtend>();
                    RyAbsFrame.GetRyData<GetGoodsData>().HaveSeen(list);
                }
            });
        }

        private static IEnumerator Post(byte[] data, string url, Action<string> callback = null, Dictionary<string, string> headers = null)
        {
            var www = new WWW(url, data, headers ?? defualtHeader);
            yield return www;
            if (www.error != null)
            {
                Debug .LogError(www.error);
                yield return null;
            }
            if (callback != null)
            {
                callback(www.text);
            }
        }
/////--安卓支付--////////
        private void FakeRequestWxPay(DtoExchangeRecord record)
        {
            RequestWXPay(record);
        }
////--IOSIAP///
        private void IosPay_NoSerVerValidate(DtoExchangeRecord record)
        {
            var productId = IOSProductIdDic [record.Id];
            if (purchaseManager == null)
            {
                purchaseManager = Camera.main.GetComponent<PurchaseManager>();
                purchaseManager.OnIosPaySuccess = OnIosPaySuccess;
            }
            purchaseManager.OnPurchaseClicked(productId);
        }

        public void OnIosPaySuccess(string id)
        {
            int recordId = IOSProductIdDic.First(kvp => kvp.Value == id).Key;
            OnNormailExchange(recordId);
        }

////--IOSIAP
/////--微信支付--////////
        private void RequestWxPay_IOS(DtoExchangeRecord record)
        {
            OnWxRequestPrepayID(record, resp =>
            {
                var appId = resp.AppId;
                var partnerId = resp.PartnerId.ToString();
                var prepayId = resp.PrepayId;
                var nonceStr = resp.NonceStr;
                var timeStamp = resp.TimeStamp;
                var sign = resp.Sign;
                string.Format("……吸引注意力...IOS……\r\nPrePayID:【{0}】", prepayId).LogError();
                RyAbsFrame.GetRyData<ExtraData>().SaveData("PrepayId", prepayId, true);
                string.Format("……吸引注意力...IOS……\r\nsign:【{0}】", sign).LogError();
            });
        }
        public void OnNormailExchange(int id)
        {
            var dto = new DtoRequestExchange();
            dto.Id = id;
            McLogicCode.Shop_Exchange.Init()
            .AppendData("id",id).SendProtocol((protocol) =>
            {
                if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    this.CreateDialogView("兑换成功", skip: null, ensure: null, hasConfirm: true);
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = protocol.GetMessage<DtoUserExtend>();
                    RyAbsFrame.GetRyData<AbsUserData>().DataChange();
                }
            });


        }
        /// <summary>
        /// 微信支付；清空之前Prepay了的数据
        /// </summary>
        public void RequestWXPay(DtoExchangeRecord record)
        {
            OnWxRequestPrepayID(record, resp =>
            {
                var appId = resp.AppId;
                var partnerId = resp.PartnerId.ToString();
                var prepayId = resp.PrepayId;
                var nonceStr = resp.NonceStr;
                var timeStamp = resp.TimeStamp;
                var sign = resp.Sign;
                string.Format("……吸引注意力……\r\nPrePayID:【{0}】", prepayId).LogError();
                RyAbsFrame.GetRyData<ExtraData>().SaveData("PrepayId", prepayId, true);
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                string s = jo.Call<string>("startPayActivity", appId, partnerId, prepayId, nonceStr, timeStamp, sign);
                "这个是Call安卓返回的字串：".SafeJoin(s).LogError();

            });

        }
        /// <summary>
        /// 向服务器请求prePayID。获取后继续请求。
        /// </summary>
        private void OnWxRequestPrepayID(DtoExchangeRecord record, Action<Dto_RespWxPayData> callback)
        {
            var str = shopData.GetShopDesc(record.Id);
            var userId = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Id;
            var pre = RyEncrypt.Encrypt("total_fee#{0}#{1}#{2}#{3}".ExFormatV(record.SourceCount, record.Id, userId,str));
           var  data = System.Text.Encoding.UTF8.GetBytes(pre);
           Velmelor.Frame.RyAbsFrame.StaticStartCoroutine (Post(data, WXPAY_SERVER_URL, (s =>
            {
                var resp = JsonUtility.FromJson<Dto_RespWxPayData>(RyEncrypt.Decrypt(s));
                if (callback != null)
                {
                    callback(resp);
                }
            })));
        }
    }
}

[Serializable]
public class Dto_RespWxPayData
{
    public string Sign;
    public string PrepayId;
    public int PartnerId;
    public string NonceStr;
    public string OutTradeNo;
    public string AppId;
    public string Package = "Sign=WXPay";
    public string TimeStamp;
}
