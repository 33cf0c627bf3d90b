/*
 * Toggles screen recording through the ShareREC plugin whenever a record-button click event
 * arrives. The isStartREC flag decides whether a click starts or stops recording. Each change is
 * broadcast as a start or end event so other code can react. Stopping also opens the share UI. The
 * manager must be created and registered through SetToFrame so that it can watch the click event.
 */
using Implement.Mc.AbsBaseClass;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using System;
using System.Collections;
using static Com.Dorvilio.Model.McProtobufMessage;


/// <summary>
/// Pairs a callback for a successful start of filming with one for its finish, both stored as given
/// to the constructor.
/// </summary>
public class FilmRECInfo
{
    private Action OnStartFilmSuccess;
    private Action OnFinishFilm;
    public FilmRECInfo(Action onStart,Action onFinish)
    {
        OnStartFilmSuccess = onStart;
        OnFinishFilm = onFinish;
    }
}

namespace Implement
{
    public sealed class FilmRECManager:RyAbsManager
    {
        /// <summary>
        /// ThreadStatic gives each thread its own _instance, so reading Instance from a different
        /// thread builds a separate manager.
        /// </summary>
        [ThreadStatic]
        private static FilmRECManager _instance;
        /// <summary>
        /// True from a successful StartREC until the next EndREC, and read on each click to choose
        /// between them.
        /// </summary>
        private bool isStartREC = false;
        private FilmRECManager()
        {
        }
        public static FilmRECManager Instance
        {
            get
            {
                return _instance ?? (_instance = new FilmRECManager());
            }
        }
        public static void SetToFrame()
        {
            // Init and registration happen only when the frame has no FilmRECManager yet; repeated
            // calls only log.
            if (!RyAbsFrame.IsSetManager<FilmRECManager>())
            {
                FilmRECManager _manager = Instance;
                _manager.Init();
                RyAbsFrame.SetRyManager<FilmRECManager>(_manager);
            }
            else
            {
                RyDebuger.Log(Instance + " is Inited");
            }
        }
        /// <summary>
        /// 信任注册事件
        /// </summary>
        protected override void RegisterCareEvent()
        {
            this.ExWatchEvent(EventCode.Logic_ClickREC, OnCLickREC);
        }
        /// <summary>
        /// 点击录屏按钮
        /// </summary>
        /// <param name="eventData"></param>
        private void OnCLickREC(RyEventData eventData)
        {
            if (isStartREC)
            {
                EndREC();
            }
            else
            {
                StartREC();
            }
        }
        /// <summary>
        /// 执行开始录屏事件
        /// </summary>
        private void StartREC()
        {
            isStartREC = true;
            RyDebuger.LogError("开始录像");
            SendStartRECEvent();
            // When recording is unavailable, the flag is reset so the next click tries again, an
            // end event is issued and a float tip is shown.
            bool _is = cn.sharerec.ShareREC.IsAvailable();
            RyDebuger.LogError("是否可用ShareREC："+_is);
            if (_is)
            {
                cn.sharerec.ShareREC.StartRecorder();
                SendStartRECEvent();
            }
            else
            {
                isStartREC = false;
                SendEndRECEvent();
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "设备不支持视频录制");
            }
        }
        /// <summary>
        /// 执行结束录屏事件
        /// </summary>
        private void EndREC()
        {
            // Clearing the flag first means the next click starts a fresh recording.
            isStartREC = false;
            RyDebuger.LogError("结束录像");
            SendEndRECEvent();
            cn.sharerec.ShareREC.StopRecorder();
            // The share UI opens only after the recorder has been stopped.
            cn.sharerec.ShareREC.ShowShare();
            SendEndRECEvent();
        }
        /// <summary>
        /// 录屏完成回调
        /// </summary>
        /// <param name="ex"></param>
        private void recordFinishedHandler(Exception ex)
        {
            // A null exception means the recording finished; a social page is then opened with a
            // tag table and the default page type.
            if (ex == null)
            {
                //这是视频录制的回调地址，在这里可以做一些事情，比如说弹出分享框。
                UnityEngine.Debug.Log("stopRecording................................................................");
                Hashtable filmArgs = new Hashtable();
                filmArgs["Tag"] = "魔方高手在此，不服来战。";
                com.mob.ShareREC.openSocial("一不小心我就还原了这个魔方。", filmArgs, default(com.mob.SocialPageType), null);

                UnityEngine.Debug.Log("openSocial................................................................");
            }
            else
            {
                UnityEngine.Debug.Log("Exception................................................................" + ex.Message);
            }
        }
        /// <summary>
        /// 发送开始录屏的事件
        /// </summary>
        private void SendStartRECEvent()
        {
            this.ExIssueEvent(EventCode.Logic_StartREC);
            
        }
        /// <summary>
        /// 发送终止录屏的事件
        /// </summary>
        private void SendEndRECEvent()
        {
            this.ExIssueEvent(EventCode.Logic_EndREC);
        }
    }
}
