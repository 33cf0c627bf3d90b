/*
 * Builds a request for a module and logic code, sends it through an HTTP request encoder, and
 * reads typed values from the decoded response. Init takes the module name from the logic code's
 * Literals, looks up its byte code, and serializes any body data with protobuf into ReqComplex.
 * Callers can add key/value fields with AppendData and then call SendProtocol, which serializes
 * ReqComplex into an HttpReq, encodes it and hands the protocol to RequestOpsat. When the exchange
 * finishes, OPSATCompleted stores the headers and response, decodes the body, and runs the
 * callback unless the error code is 1.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Dorvilio.Model;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Rycommon.Net;
using Velmelor.Extend;
using Share_mc;
using UnityEngine;

namespace Velmelor.Net
{
    public class RyAbsProtocol
    {

        /// <summary>
        /// Maps a module name prefix to the byte sent as ModuleCode. The codes are not consecutive:
        /// WxPay is 23 and DevelopTest is 20. A prefix missing from this table makes Init throw
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, byte> moduleCodeDictionary;

        static RyAbsProtocol()
        {
            moduleCodeDictionary = new Dictionary<string, byte>
                                       {
                                           { "Login", 1 },
                                           { "Heartbeat", 2 },
                                           { "User", 3 },
                                           { "TaskDay", 4 },
                                           { "Mail", 5 },
                                           { "Friend", 6 },
                                           { "Billboard", 7 },
                                           { "CheckIn", 8 },
                                           { "Pass", 9 },
                                           { "Shop", 10 },
                                           { "Fight", 11 },
                                           { "Feedback", 12 },
                                           { "GameStatus", 13 },
                                           { "Loop", 14 },
                                           { "Guide", 15 },
                                           { "CustomHead", 16 },
                                           { "Decorate", 17 },
                                           { "UserInfoStatistics", 18 },
                                           { "WxPay", 23 },
                                           { "DevelopTest", 20 },
                                           { "CustomFormula", 27},
                                           {"Quest",24 },
                                           {"Activity",25},
                                           {"SystemMail",28},
                                           { "Item",29},
										    {"Notice",30}
                                       };
        }

        /// <summary>
        /// Stores the raw request data and the silent flag only. Unlike the public constructor, it
        /// does not create ReqComplex.
        /// </summary>
        protected RyAbsProtocol(object requestData, bool isSilenceSend = false)
        {
            RequestData = requestData;
            IsSilenceSend = isSilenceSend;
        }

        /// <summary>
        /// Creates the empty ReqComplex that AppendData writes into and SendProtocol serializes.
        /// </summary>
        public RyAbsProtocol()
        {
            ReqComplex = new Dto_Complex();
        }

        public static RyAbsProtocol Init(RyLogicCode logicCode, object data = null)
        {
            // Only the text before the first underscore is used. For example, Literals
            // "Mail_GetList" gives "Mail", and "Mail" gives ModuleCode 5. A literal with no
            // underscore is used whole.
            string module = logicCode.Literals.Split('_').First();
            RyAbsProtocol protocol = new RyAbsProtocol();
            protocol.SetIsCloseOpsat(true);
            protocol.ModuleCode = moduleCodeDictionary[module];
            protocol.ReqLogicCode = logicCode.Value;
            // With no data, bodyMessage stays unset and only fields added through AppendData are
            // sent.
            if (data != null)
            {
                byte[] body = McProtobufSerializer.Serialize(data);
                protocol.ReqComplex.bodyMessage = body;
            }

            return protocol;
        }

        public RyAbsProtocol SetIsCloseOpsat(bool isClose = false)
        {
            IsCloseOpsat = isClose;
            return this;
        }

        /// <summary>
        /// The parameter replaces any callback set earlier through SetCallback, even when it is
        /// null, the default.
        /// </summary>
        public RyAbsProtocol SendProtocol(System.Action<RyAbsProtocol> opsatCallback = null)
        {
            OPSATCallback = opsatCallback;
            // ReqComplex is serialized at this point, so AppendData calls made after SendProtocol
            // are not sent.
            byte[] reqBytes = McProtobufSerializer.Serialize(ReqComplex);
            HttpReq = new Rycommon.Net.HttpReq(ModuleCode, ReqLogicCode, reqBytes, 0);
            RyNetModelEncoder.Instance.Encode(HttpReq);
            this.RequestOpsat(this);
            return this;
        }

        public bool IsCloseOpsat { get; private set; }

        public byte ModuleCode { get; set; }

        /// <summary>
        /// Clears IsCloseOpsat and sets the silent flag, but leaves ReqComplex, the callback and
        /// the last response as they are.
        /// </summary>
        public RyAbsProtocol Reset(bool isSilenceSend = false)
        {
            IsSilenceSend = isSilenceSend;
            IsCloseOpsat = false;
            return this;
        }

        public bool IsSilenceSend { get; private set; }

        protected object RequestData { get; set; }
        public Dto_Complex RespComplex { get; private set; }
        public Dto_Complex ReqComplex { get; private set; }


        private System.Action<RyAbsProtocol> OPSATCallback { get; set; }

        public IHttpReq HttpReq { get; protected set; }

        public IHttpResp HttpResp { get; private set; }

        public Dictionary<string, string> ResponseHeader { get; private set; }

        /// <summary>
        /// Reads from HttpResp, so it has a value only after OPSATCompleted has stored a response.
        /// </summary>
        public ushort ErrorCode
        {
            get
            {
                return HttpResp.ErrorCode;
            }
        }

        /// <summary>
        /// Returns the logic code of the stored request, HttpReq, not a code read from the
        /// response.
        /// </summary>
        public ushort RespLogicCode
        {
            get
            {
                return HttpReq.LogicCode;
            }
        }

        public ushort ReqLogicCode { get; set; }

        #region 通讯完成调用

        public void OPSATCompleted(Dictionary<string, string> headers, IHttpResp resp)
        {
            ResponseHeader = headers;
            HttpResp = resp;
            // With no message bytes, RespComplex keeps its previous value, which is null on a
            // fresh instance.
            if (HttpResp.MessageBytes != null)
            {
                RespComplex = McProtobufSerializer.DeSerialize<Dto_Complex>(HttpResp.MessageBytes);
            }
            // Error code 1 raises App_OtherLogin and returns without running the callback.
            if (ErrorCode == 1)
            {
                this.ExIssueEvent(RyEventCode.App_OtherLogin);
                return;
            }
            // Every other code, success included, is logged and the callback runs, so the callback
            // must check ErrorCode itself.
            var errorCode = RyUshortEnum.GetInstance<RyErrorCode>(ErrorCode);
            RyDebuger.Log("通讯完成错误码为：" + errorCode.EnumValueExplain);
            ExecuteCallback();
        }

        #endregion 通讯完成调用


        #region 通讯解包方法

        private void ExecuteCallback()
        {
            if (OPSATCallback != null)
            {
                OPSATCallback(this);
            }
        }

        public RyAbsProtocol SetCallback(System.Action<RyAbsProtocol> callback)
        {
            OPSATCallback = callback;
            return this;
        }

        /// <summary>
        /// These getters call RespComplex directly with no null check, unlike GetMessage, so they
        /// need a decoded response body.
        /// </summary>
        public int? GetInt(string key)
        {
            return RespComplex.GetInt(key);
        }

        public bool? GetBool(string key)
        {
            return RespComplex.GetBool(key);
        }

        public float? GetFloat(string key)
        {
            return RespComplex.GetFloat(key);
        }

        public double? GetDouble(string key)
        {
            return RespComplex.GetDouble(key);
        }

        public string GetString(string key)
        {
            return RespComplex.GetString(key);
        }

        public T GetMessage<T>() where T : class, new()
        {
            if (RespComplex == null)
            {
                return null;
            }
            return RespComplex.GetMessage<T>();
        }

        #endregion 通讯解包方法

        #region 通讯封包方法

        public RyAbsProtocol AppendData(string key, int data)
        {
            ReqComplex.AppendData(key, data);
            return this;
        }

        public RyAbsProtocol AppendData(string key, float data)
        {
            ReqComplex.AppendData(key, data);
            return this;
        }

        public RyAbsProtocol AppendData(string key, double data)
        {
            ReqComplex.AppendData(key, data);
            return this;
        }

        public RyAbsProtocol AppendData(string key, string data)
        {
            ReqComplex.AppendData(key, data);
            return this;
        }

        /// <summary>
        /// A bool is stored as its string form, "True" or "False", so the receiving side reads a
        /// string, not a bool.
        /// </summary>
        public RyAbsProtocol AppendData(string key, bool data)
        {
            ReqComplex.AppendData(key, data.ToString());
            return this;
        }

        #endregion  通讯封包方法
    }
}
