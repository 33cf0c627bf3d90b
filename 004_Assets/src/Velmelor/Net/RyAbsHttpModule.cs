/*
 * Sends protocols to the server over HTTP one at a time from a FIFO queue filled by App_Opsat
 * events. Each send starts a timeout timer. Failures are resent until the timer fires, after which
 * the user is offered a retry dialog. A blocking mask view is opened and closed around non-silent
 * protocols. Backgrounding the app for over 300 seconds raises App_ReturnInit and Net_OffLine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rycommon;
using Rycommon.Event;
using Rycommon.Frame;
using Rycommon.Net;
using Rycommon.Debug;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Timer;
using Velmelor.Enum;

using UnityEngine;
using Velmelor.Data;

namespace Velmelor.Net
{
    public abstract class RyAbsHttpModule : RyAbsModule
    {
        static RyAbsHttpModule()
        {
            
        }

        private readonly IRyNetModelEncoder netModelEncoder;
        protected RyAbsHttpModule()
        {
            netModelEncoder = RyNetModelEncoder.Instance;
        }

        public void CheckServerInValid()
        {
            
        }


        public string TempToken { get; private set; }

        private string timeOutTimerName = "OPSAT_TIMER_OUT";
        /// <summary>
        /// Protocols wait here while IsSending is true. currentProtocol holds the one in flight and
        /// is what the retry dialogs resend.
        /// </summary>
        private readonly Queue<RyAbsProtocol> protocolQueue = new Queue<RyAbsProtocol>();
        private DateTime lastPauseTime;
        private bool isTimeOut;
        private RyCreateTimerInfo opsatTimerInfo;
        private bool IsSending;
        private RyAbsProtocol currentProtocol;

        private bool isTryReConnect;
        private bool isOpenNetNotReachableView;

        private string moduleCodeDesc;
        private string logicCodeDesc;
        private string errorCodeDesc;

        //检测到在切换后台时过长，而服务器由于TimeOut自动切为Offline的回调，此时需要断线重连
        protected abstract void OffLine(RyEventData ryEventData);
        /// <summary>
        /// Requests arriving while netError is set are dropped, not queued, until a send succeeds
        /// again.
        /// </summary>
        private void ProcessOpsatRequst(RyEventData eventData)
        {
            if (netError)
            {
                return;
            }

            RyAbsProtocol protocol = eventData.GetEventData<RyAbsProtocol>();

            protocolQueue.Enqueue(protocol);

            // A non-silent protocol queued behind one in flight opens the mask at once, so the
            // user cannot act while it waits.
            if (IsSending && !protocol.IsSilenceSend &&!isOpsatOpen)
            {
                RyDebuger.LogError(string.Format("【{0}】强行打开通信视图", DateTime.Now));
                OpenOPSATView();
            }

            // Once loop or heartbeat traffic has found the network down without telling the user,
            // the next other protocol shows the dialog instead of starting the queue. The protocol
            // stays queued.
            if (RyApp.Error == RyAppError.NetNotReachable_NotShow &&
                protocol.ReqLogicCode != Share_mc.Protocol.McLogicCode.Loop_Update.Value &&
                protocol.ReqLogicCode != Share_mc.Protocol.McLogicCode.Heartbeat_Alive.Value)
            {
                RyApp.Error = RyAppError.NetNotReachable;
                ShowNetNotAbleView();
                return;
            }

            CheckProtocolQueue();
        }

        /// <summary>
        /// Only one protocol is in flight: dequeuing happens only when IsSending is false, and
        /// OnSucceed calls this again to move to the next.
        /// </summary>
        private void CheckProtocolQueue()
        {
            RyDebuger.Log("当前协议队列中待发送的协议数量为：" + protocolQueue.Count);
            if (!IsSending && protocolQueue.Count > 0)
            {
                currentProtocol = protocolQueue.Dequeue();
                StartSend();
            }
        }

        private void StartSend()
        {
            if (!currentProtocol.IsSilenceSend && !isOpsatOpen)
            {
                RyDebuger.LogError("遮蔽视图尝试开启");
                OpenOPSATView();
            }
            // When the device is offline, loop and heartbeat protocols only mark the error
            // quietly, unless the user has already pressed retry. Any other protocol shows the
            // dialog. In both cases IsSending stays false.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (currentProtocol.ReqLogicCode == Share_mc.Protocol.McLogicCode.Loop_Update.Value||
                    currentProtocol.ReqLogicCode == Share_mc.Protocol.McLogicCode.Heartbeat_Alive.Value)
                {
                    RyDebuger.LogError("这里按照需求把循环和心跳剔除出弹窗的范畴");
                    RyApp.Error = RyAppError.NetNotReachable_NotShow;
                    if (isTryReConnect)
                    {
                        ShowNetNotAbleView();    
                    }
                    return;
                }
                RyApp.Error = RyAppError.NetNotReachable;
                ShowNetNotAbleView();
                return;
            }
            RyApp.Error = RyAppError.Defualt;
            IsSending = true;

            if (netError)
            {
                OpenOPSATView();
            }

            if (string.IsNullOrEmpty(RyAppDataModel.ServerFullUrl))
            {
                RyDebuger.LogWarning("服务器地址为空!");
                return;
            }
            if (currentProtocol.HttpReq == null)
            {
                RyDebuger.Log("传输模型为空");
                return;
            }
            // The timer fires once after the 20 given here. Until then OnFail keeps resending, and
            // after it OnFail gives up and asks the user.
            opsatTimerInfo = new RyCreateTimerInfo(timeOutTimerName,TimeoutCreateCallback, TimeoutTIckCallback, 20, 0, RyTimerType.ONCE);
            this.ExIssueEvent(RyEventCode.Timer_Create, opsatTimerInfo);

            try
            {
                
                RyAbsFrame.RyMonoAssist.StartCoroutine(SendProtocol());
            }
            catch (Exception ex)
            {
                ProcessOpsatException(ex);
            }
        }

        //处理网络不可用情况下
        private void ShowNetNotAbleView()
        {
            RyDebuger.LogError("网络不可用");
            isOpenNetNotReachableView = true;
            if (!currentProtocol.IsSilenceSend)
            {
                CloseOPSATView();    
            }
            // Confirming sets isTryReConnect, which makes later offline loop or heartbeat sends
            // show this dialog too, and retries the same currentProtocol.
            this.CreateDialogView("网络无法连接，请检查网络设置后按确定重试。", "通讯错误", null, delegate
            {
                isOpenNetNotReachableView = false;
                isTryReConnect = true;
                StartSend();
            }, true, false, false);
            
        }

        private void ProcessOpsatException(Exception ex)
        {
            string exceptionName = ex.GetType().Name;
            Debug.LogError(exceptionName);
        }

        /// <summary>
        /// The request is encoded again on every call, so each resend from OnFail also raises
        /// Logic_OpsatAopBefore again.
        /// </summary>
        private IEnumerator SendProtocol()
        {
            SendAopBefore();
            var buffer = netModelEncoder.Encode(currentProtocol.HttpReq);
            Dictionary<string, string> headers = new Dictionary<string, string>();
            WWW www;
            // The TEMPTOKEN header is sent only after Net_SaveTempToken has stored a token, and
            // App_OtherLogin clears it again.
            if (TempToken != null)
            {
                headers.Add("TEMPTOKEN", TempToken);
                www = new WWW(RyAppDataModel.ServerFullUrl, buffer, headers);
            }
            else
            {
                www = new WWW(RyAppDataModel.ServerFullUrl, buffer, headers);
            }
            yield return www;
            if (www.error != null)
            {
                OnFail(www);
            }
            else
            {
                OnSucceed(www);
            }
        }

        private void OnFail(WWW www)
        {
            RyDebuger.Log(string.Format("消息发送失败,错误提示为{0}，当前协议为{1},消息将重发",www.error,currentProtocol));
            // Before the timeout, the request is resent straight away with no delay between
            // attempts.
            if (!isTimeOut)
            {
                www.Dispose();
                RyAbsFrame.RyMonoAssist.StartCoroutine(SendProtocol());
            }
            else
            {
                // After the timeout, netError makes ProcessOpsatRequst drop new requests. The
                // dialog's confirm calls StartSend, which resends the same protocol with a new
                // timer.
                netError = true;
                RyApp.Status = RyAppStatus.Running;

                www.Dispose();
                IsSending = false;
                CloseOPSATView();
                this.ExIssueEvent(RyEventCode.Timer_Destroy, opsatTimerInfo);
                this.CreateDialogView("网络无法连接，请检查网络设置后按确定重试。","通讯错误",null, StartSend, true, false, false);
            }
            

        }

        private bool netError;
        private void OnSucceed(WWW www)
        {
            try
            {
                // IsSending is cleared before the response is handed to the protocol. The timer is
                // destroyed so that a later tick cannot mark the next send as timed out.
                netError = false;
                IsSending = false;
                IHttpResp resp = netModelEncoder.GetResp(www.bytes);
                SendSuccessDebug(resp);
                this.ExIssueEvent(RyEventCode.Timer_Destroy, opsatTimerInfo);
                CloseOPSATView();
                currentProtocol.OPSATCompleted(www.responseHeaders, resp);
                www.Dispose();
                // 通过这种方式移除视图，会使得视图瞬间被创建被移除
                SendAopAfter();
                CheckProtocolQueue();
            }
            catch (Exception)
            {
                // The failure is logged with logicCodeDesc and then rethrown, so the caller still
                // sees the original exception.
                RyDebuger.LogException(new Exception(string.Format("网络通讯异常，当前通讯协议逻辑为{0}",logicCodeDesc)));
                throw;
            }
        }
        
        private void SendSuccessDebug(IRyNetModel ryNetModel)
        {
            this.ExIssueEvent(RyEventCode.Net_OPSATCompleted, ryNetModel);
        }

        #region 超时
        //定时器创建回调
        private void TimeoutCreateCallback(RyTimer timer)
        {
            //服务器没有超时
            isTimeOut = false;
            timer.Start();
        }
        //超过时间限制
        private void TimeoutTIckCallback(RyTimer timer)
        {
            isTimeOut = true;
        }
        #endregion

        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Http;
        }

        public override void RegisterCareEvent()
        {
            this.ExWatchEvent(RyEventCode.App_Opsat, ProcessOpsatRequst);

            this.ExWatchEvent(RyEventCode.App_OtherLogin, (data) =>
            {
                TempToken = null;
            });
            this.ExWatchEvent(RyEventCode.Net_SaveTempToken, LoginSucceed);
            this.ExWatchEvent(RyEventCode.Net_OffLine,OffLine);

            RyAbsFrame.WatchAppEvent(RyAppEventType.AppPause, OnAppPause);
            RyAbsFrame.WatchAppEvent(RyAppEventType.AppFocus, OnAppFocus);
        }

        private bool isPause;
        private bool isFocus;

        private DateTime pauseTime;
        private void OnAppPause()
        {
            RyDebuger.LogWarning("AppPause!");
            isPause = true;
            pauseTime = DateTime.Now;
        }

        private void OnAppFocus()
        {
            RyDebuger.LogWarning("AppFocus!");
            if (isPause)
            {
                DateTime currentTime = DateTime.Now;
                // The time is truncated to whole seconds: a pause at 10:00:00 with focus at
                // 10:06:00 gives 360, which is over 300 and triggers a return to init and offline
                // handling. Exactly 300 does not trigger.
                int kernelTime = (int)(currentTime - pauseTime).TotalSeconds;
                RyDebuger.LogWarning("后台时间：" + kernelTime);
                if (kernelTime > 300)
                {
                    RyAbsFrame.StaticIssueEvent(RyEventCode.App_ReturnInit);
                    RyAbsFrame.StaticIssueEvent(RyEventCode.Net_OffLine);
                }
                
            }
            // Cleared on every focus, so a focus event without a preceding pause never measures
            // time.
            isPause = false;
        }

        public bool isOpsatOpen = false;
        private void OpenOPSATView()
        {
            isOpsatOpen = true;
            this.ExIssueEvent(RyEventCode.View_CreateOpsat);
        }

        //关闭所有与网络相关的弹窗
        public void ForceClose()
        {
            this.ExIssueEvent(RyEventCode.View_Close);
            isOpsatOpen = false;
        }

        private void CloseOPSATView()
        {
            // The mask stays open if the current protocol's IsCloseOpsat is false.
            if (isOpsatOpen && currentProtocol.IsCloseOpsat)
            {
                this.ExIssueEvent(RyEventCode.View_Close);    
                isOpsatOpen = false;
            }
           
        }

        protected virtual void LoginSucceed(RyEventData ryEventData)
        {
            TempToken = ryEventData.Data.ToString();
        }

        private void SendAopAfter()
        {
            this.ExIssueEvent(EventCode.Logic_OpsatAopAfter, currentProtocol);
        }

        private void SendAopBefore()
        {
            this.ExIssueEvent(EventCode.Logic_OpsatAopBefore, currentProtocol);
        }
    }
}
