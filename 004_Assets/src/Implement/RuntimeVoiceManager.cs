/*
 * Speaks text aloud through the RTVoice Speaker in response to framework events: request, stop,
 * remove, and change of voice character. During registration it builds a Chinese and an English
 * fallback voice. It also enables itself only if a scene object named "RTVoice" exists at that
 * moment. The request, stop, remove and delegate-hooking entry points all return early while it is
 * disabled. TryHangDelegate subscribes the Speaker's start and complete events once, guarded by
 * isHang, and forwards them to stored callbacks. OnRemove silences speech, unsubscribes, clears
 * the callbacks and the guard, so hooking can start over. RuntimeVoiceRequestInfo is the payload
 * that a speak request carries.
 */
using System;
using Crosstales.RTVoice.Model;
using Rycommon.Event;
using Velmelor.Manager;
using Velmelor.Frame;
using UnityEngine;
using Crosstales.RTVoice;
using Velmelor.Enum;
using Velmelor.Il8n;

namespace Implement
{
    public sealed class RuntimeVoiceManager : RyAbsManager
    {
        #region 常量

        /// <summary>
        /// Rtvoice预制体根目录
        /// </summary>
        private const string RTVOICE_ROOT_PATH = "scene/PluginsPrefabs/RtVoice/";

        #endregion

        #region 单例模式
        /// <summary>
        /// One instance per thread, created on first access. SetToFrame initializes and registers
        /// it only once.
        /// </summary>
        [ThreadStaticAttribute] private static RuntimeVoiceManager _instance;

        private RuntimeVoiceManager()
        {
           
        }

        public static RuntimeVoiceManager Instance
        {
            get { return _instance ?? (_instance = new RuntimeVoiceManager()); }
        }

        /// <summary>
        /// 将管理器设置到框架中
        /// </summary>
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetManager<RuntimeVoiceManager>())
            {
                RuntimeVoiceManager inst = Instance;
                //初始化管理器
                inst.Init();
                //设置管理器
                RyAbsFrame.SetRyManager(inst);
            }
            else
            {
                Rycommon.Debug.RyDebuger.Log(string.Format("{0} is Inited", Instance));
            }
        }
        #endregion

        #region 对象

        /// <summary>
        /// 开始是否开启TTS
        /// </summary>
        private bool _isOpenRuntimeVoice;
        /// <summary>
        /// 开始是否开启TTS
        /// </summary>
        public bool isOpenRuntimeVoice
        {
            get { return _isOpenRuntimeVoice; }
        }

        private GameObject RtVoiceRootMum;
        private GameObject RtVoiceRoot;

        /// <summary>
        /// 中文
        /// </summary>
        private Voice Voice_Chn;

        /// <summary>
        /// 英文
        /// </summary>
        private Voice Voice_Eng;

        /// <summary>
        /// 设置中选择的声音角色（未选择时按语言）
        /// </summary>
        private Voice Voice_Chosen;

        #endregion

        #region 委托

        /// <summary>
        /// Start handlers add up across TryHangDelegate calls, while the complete handler is
        /// replaced each time. Both are cleared by OnRemove.
        /// </summary>
        private event Action onSpeakStart;
        private event Action onSpeakComplete;

        #endregion

        #region 注册事件

        protected override void RegisterCareEvent()
        {
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_RemoveRuntimVoice, OnRemove);
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_StopRuntimVoice, OnStop);
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_RequestRuntimVoice, OnRequest);
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_ChangeVoiceCharacter, OnChangeVoiceCharacter);
            //初始化引擎
            InitTwoVoice();

            // TTS availability is decided once, here, from whether a GameObject named "RTVoice"
            // exists. Creating that object later does not enable it.
            GameObject runtimeObj = GameObject.Find("RTVoice");
            _isOpenRuntimeVoice = runtimeObj != null;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitTwoVoice()
        {
            // These two fixed voices are the fallbacks OnRequest picks from when no character has
            // been chosen through Logic_ChangeVoiceCharacter.
            Voice_Eng = CreatSingleVoice("Microsoft Zira Desktop", "Microsoft Zira Desktop - English (United States)",
                "Female", "Adult", "en-US");
            Voice_Chn = CreatSingleVoice("Microsoft Huihui Desktop", "Microsoft Huihui Desktop - Chinese (Simplified)",
                "Female", "Adult", "zh-CN");
        }

        private Voice CreatSingleVoice(string name , string desc , string gender , string age , string culture)
        {
            Voice v = new Voice(name, desc, gender, age, culture);
            return v;
        }

        /// <summary>
        /// 请求朗读
        /// </summary>
        /// <param name="eventData"></param>
        private void OnRequest(RyEventData eventData)
        {
            if (!isOpenRuntimeVoice)
            {
                return;
            }

            // The payload must be a RuntimeVoiceRequestInfo. Anything else becomes null here,
            // which logs an error and speaks nothing.
            RuntimeVoiceRequestInfo requestInfo = eventData.Data as RuntimeVoiceRequestInfo;

            if (requestInfo == null)
            {
                Rycommon.Debug.RyDebuger.LogError("传入的info类是空");
                return;
            }

            RyIl8nVersion version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;

            // The voice is the chosen character if one is set. Otherwise the current i18n version
            // picks it: the default version gets the Chinese voice and any other gets the English
            // one. Rate and volume come from the request.
            Speaker.Speak(requestInfo.Text, null,
                Voice_Chosen ?? (version == default(RyIl8nVersion) ? Voice_Chn : Voice_Eng),
                 true, requestInfo.Rate, requestInfo.Volume, string.Empty, 1f);
        }
        /// <summary>
        /// 变更声音角色（David / Hazel / Zira）
        /// </summary>
        /// <param name="eventData"></param>
        private void OnChangeVoiceCharacter(RyEventData eventData)
        {
            string name = eventData.Data as string;
            // The payload's name is put into the desktop voice naming pattern. For example,
            // "Hazel" gives "Microsoft Hazel Desktop", Female, en-GB. "David" gives a Male en-US
            // voice, and any other name gives a Female en-US voice. The chosen voice then
            // overrides the language-based choice for every later request.
            Voice_Chosen = CreatSingleVoice("Microsoft " + name + " Desktop", "Microsoft " + name + " Desktop - English",
                name == "David" ? "Male" : "Female", "Adult", name == "Hazel" ? "en-GB" : "en-US");
        }

        /// <summary>
        /// 停止朗读
        /// </summary>
        /// <param name="eventData"></param>
        private void OnStop(RyEventData eventData)
        {
            if ( !isOpenRuntimeVoice)
            {
                return;
            }
            Speaker.Silence();
        }

        /// <summary>
        /// 移除RuntimeVoice
        /// </summary>
        /// <param name="eventData"></param>
        private void OnRemove(RyEventData eventData)
        {
            if (!isOpenRuntimeVoice)
            {
                return;
            }
      
            //先停止
            Speaker.Silence();
            // Unsubscribing before clearing the callbacks stops the Speaker from calling back into
            // cleared handlers. Resetting isHang lets the next TryHangDelegate subscribe again.
            Speaker.OnSpeakStart -= OnStart;
            Speaker.OnSpeakComplete -= OnComplete;

            //重置委托对象
            onSpeakStart = null;
            onSpeakComplete = null;

            //重置标记
            isHang = false;
        }

        /// <summary>
        /// True while OnStart and OnComplete are subscribed to the Speaker. It keeps repeated
        /// TryHangDelegate calls from subscribing twice, which would fire each callback twice per
        /// utterance.
        /// </summary>
        private bool isHang = false;

        /// <summary>
        /// Relays the Speaker's start event to whatever handlers are stored at that moment. The
        /// null check covers speech that starts after OnRemove cleared them.
        /// </summary>
        private void OnStart(object sender , Crosstales.RTVoice.Model.Event.SpeakEventArgs e)
        {
            if (onSpeakStart != null)
            {
                onSpeakStart.Invoke();
            }
        }

        private void OnComplete(object sender, Crosstales.RTVoice.Model.Event.SpeakEventArgs e)
        {
            if (onSpeakComplete != null)
            {
                onSpeakComplete.Invoke();
            }
        }
        #endregion

        /// <summary>
        /// 尝试挂载回调
        /// </summary>
        /// <param name="onStart"></param>
        /// <param name="onComplete"></param>
        public void TryHangDelegate(Action onStart , Action onComplete)
        {
            if (!isOpenRuntimeVoice)
            {
                return;
            }
          
            // "+=" keeps earlier start handlers, but the complete handler is overwritten. After
            // two calls, both start callbacks run but only the second complete callback does.
            onSpeakStart += onStart;
            onSpeakComplete = onComplete;

            if (isHang == false)
            {
                Speaker.OnSpeakStart += OnStart;
                Speaker.OnSpeakComplete += OnComplete;
                isHang = true;
            }
        }
    }


}

/// <summary>
/// Holds the data for a speak request: OnRequest reads it from eventData.Data. Rate and volume
/// default to 1 when omitted.
/// </summary>
public class RuntimeVoiceRequestInfo
{
    public float Rate;

    public float Volume;

    public string Text;


    public RuntimeVoiceRequestInfo( string text ,float rate =1f ,float volume =1f)
    {
        Text = text;
        Rate = rate;
        Volume = volume;
    }
}
