/*
 * Runs the options view. It binds buttons, two volume sliders and two popup lists by element name,
 * and fills the sliders and the language popup from U3dRunTimeConfiger when it draws. Slider
 * changes issue volume events and are written straight into the configer's RtConfig. Opening the
 * view issues Logic_SceneMain_SetFreeView with false, and closing issues it with true and then
 * saves the configer, so volume edits are persisted at close. The language popup switches
 * Il8NModule, and the reset-guide button asks the server to reset the guide before restarting it
 * from the main view.
 */
using System;
using System.Collections.Generic;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.Extend;
using Velmelor.Enum;
using Velmelor.Il8n;

using Velmelor.Net;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Share_mc.Protocol;
using UnityEngine;

namespace Implement
{
    public sealed partial class ViewOption : RyViewBase
    {
        /// <summary>
        /// Private, so the view can only be reached through Instance; the base call passes the view
        /// name view_option and ImplViewId.ViewOption.
        /// </summary>
        private ViewOption() : base("view_option", false, Velmelor.View.RyViewType.Normal, Implement.View.ImplViewId.ViewOption, ViewHasFixedType.Have) { }

        /// <summary>
        /// ThreadStatic gives each thread its own cached field, so Instance read from another
        /// thread builds a separate view object.
        /// </summary>
        [ThreadStatic]
        private static ViewOption m_Instance;
        private RyUEButton button_reset_guide;
        private UISlider uislider_music;
        private UISlider uislider_sound_effect;
        private RyUEButton button_close;
        private RyUEButton button_user_privacy;
        private RyUEButton button_game_help;
        private RyUEButton button_share;
        private RyUEButton button_voice_test;
        private UIPopupList popupList_il8n;
        private UIPopupList popuplist_voice_option;

        #region Constructor

        #endregion

        #region Instance

        public static ViewOption Instance
        {
            // Creates the view lazily on first access and returns the same object afterwards on
            // that thread.
            get { return m_Instance ?? (m_Instance = new ViewOption()); }
        }


        #endregion

        #region AbsMethod

        protected override void InitData()
        {
        }

        protected override void InitExternalUiElement()
        {
           
        }

        protected override void InitFixdeElement()
        {
            // Fills every control field by element name; RegisterFixedEvent and DrawFixedView use
            // these fields, so they depend on this having run first.
            button_close = GetElement<RyUEButton>("button_close");
            button_user_privacy = GetElement<RyUEButton>("button_user_privacy");
            button_game_help = GetElement<RyUEButton>("button_game_help");
            button_share = GetElement<RyUEButton>("button_share");
            button_reset_guide = GetElement<RyUEButton>("button_reset_guide");
            button_voice_test = GetElement<RyUEButton>("button_voice_test");
            // The field spelled popupList_il8n is bound to the element named popuplist_language.
            popupList_il8n = GetElement<UIPopupList>("popuplist_language");
            popuplist_voice_option = GetElement<UIPopupList>("popuplist_voice_option");
            uislider_music = GetElement<UISlider>("uislider_music");
            uislider_sound_effect = GetElement<UISlider>("uislider_sound_effect");
        }

        protected override void InitDynamicElement()
        {
        }

        private int StandedVoiceIndex;

        /// <summary>
        /// Keys are RuntimeVoiceName member names used as popup values, and values are the short
        /// voice names sent with Logic_ChangeVoiceCharacter. A popup value outside these three keys
        /// makes the indexer in OnVoiceCharacterChange throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, string> VoiceOptionDic = new Dictionary<string, string>
        {
            { RuntimeVoiceName.David_346_16000.ToString(),"David"},
            { RuntimeVoiceName.Hazel_963_16000.ToString(),"Hazel"},
            { RuntimeVoiceName.Zira_851_44000.ToString(),"Zira"},
        };




        protected override void RegisterFixedEvent()
        {
            // Each button gets its single handler by assignment, which replaces any earlier one;
            // sliders and popups get handlers added to their NGUI onChange lists through
            // EventDelegate.Add.
            button_close.OnClicked = OnClickButtonClose;
            button_user_privacy.OnClicked = OnClickUserPrivacy;
            button_game_help.OnClicked = OnClickGameHelp;
            button_reset_guide.OnClicked = OnResetGuideClick;
            button_share.OnClicked = OnShareClick;
            button_voice_test.OnClicked = OnClickVoiceTest;
            EventDelegate.Add(uislider_music.onChange, OnMusicValueChange);
            EventDelegate.Add(uislider_sound_effect.onChange, OnSoundEffectValueChange);
            EventDelegate.Add(popupList_il8n.onChange, OnIi8nPopuplistChange);
            EventDelegate.Add(popuplist_voice_option.onChange, OnVoiceCharacterChange);
        }



        protected override void RegisterDynamicEvent()
        {

        }

        protected override void RegisterExternalEvent()
        {

        }

        protected override void DrawFixedView()
        {
            // Volumes and language come from U3dRunTimeConfiger; the popup value is the
            // RyIl8nVersion member name, the same form OnIi8nPopuplistChange parses back.
            uislider_music.value = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.MusicVolume;
            uislider_sound_effect.value = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.SoundEffectVolume;
            popupList_il8n.value = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().CurrentIl8NVersion.ToString();
        
          
            // Each tab and title label is set through SetRyLabelForIl8n from its element name and
            // Chinese source text.
            SetRyLabelForIl8n("label_tab_about", "关于");
            SetRyLabelForIl8n("label_tab_help", "帮助");
            SetRyLabelForIl8n("label_tab_setting", "设置");
            SetRyLabelForIl8n("label_sound_effect_title", "音效：");
            SetRyLabelForIl8n("label_music_title", "音乐：");
            SetRyLabelForIl8n("label_user_privacy", "用户隐私政策");
            SetRyLabelForIl8n("label_game_help", "游戏帮助");
            SetRyLabelForIl8n("label_share", "分享");
            SetRyLabelForIl8n("label_reset_guide", "指引");
            SetRyLabelForIl8n("label_option_title", "设置");
            
        }

        protected override void DrawDynamicView()
        {
        }

        protected override void InitCompleted()
        {

            // Free view on the main scene is turned off while the options view is open; CloseClean
            // turns it back on.
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_SceneMain_SetFreeView, false);
        }



        protected override void CloseClean()
        {
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_SceneMain_SetFreeView, true);
            // Persists the volume values the slider handlers wrote into RtConfig, so slider edits
            // are only saved when the view closes.
            RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().SaveChangeToSanbox();
        }

        #endregion

        #region EventMehod

        private void OnClickButtonClose() 
        {
            CloseAndReturn();
        }

        private void OnMusicValueChange() 
        {
            // Broadcasts the new volume first, then stores it in RtConfig so it is saved at close.
            this.ExIssueEvent(RyEventCode.App_MusicVolumeChange, uislider_music.value);
            RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.MusicVolume = uislider_music.value;
        }

        private void OnSoundEffectValueChange() 
        {
            this.ExIssueEvent(RyEventCode.App_SoundEffectVolumeChange, uislider_sound_effect.value);
            RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.SoundEffectVolume = uislider_sound_effect.value;
        }
        static Action ccu;

        private void OnIi8nPopuplistChange()
        {
            // Enum.Parse throws ArgumentException if the popup value is not a RyIl8nVersion member
            // name.
            RyIl8nVersion currentVersion = (RyIl8nVersion) Enum.Parse(typeof (RyIl8nVersion), popupList_il8n.value);
            // Choosing the language already in use does nothing.
            if (currentVersion == RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().CurrentIl8NVersion)
                return;
            // Each listed language is passed unchanged to Il8NModule.SetCurrentVersion; any other
            // RyIl8nVersion value reaches default and throws ArgumentOutOfRangeException.
            switch (currentVersion)
            {
                case RyIl8nVersion.Chinese:
                    Il8NModule.SetCurrentVersion(RyIl8nVersion.Chinese);
                    break;
                case RyIl8nVersion.English:
                    Il8NModule.SetCurrentVersion(RyIl8nVersion.English);
                    break;
                case RyIl8nVersion.Japanese:
                    Il8NModule.SetCurrentVersion(RyIl8nVersion.Japanese);
                    break;
                case RyIl8nVersion.France:
                    Il8NModule.SetCurrentVersion(RyIl8nVersion.France);
                    break;
                case RyIl8nVersion.Germany:
                    Il8NModule.SetCurrentVersion(RyIl8nVersion.Germany);
                    break;
                case RyIl8nVersion.Korea:
                    Il8NModule.SetCurrentVersion(RyIl8nVersion.Korea);
                    break;
                case RyIl8nVersion.Spain:
                    Il8NModule.SetCurrentVersion(RyIl8nVersion.Spain);
                    break;
                case RyIl8nVersion.Italy:
                    Il8NModule.SetCurrentVersion(RyIl8nVersion.Italy);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void OnVoiceCharacterChange()
        {
            var value = this.popuplist_voice_option.value;
            // Example: a popup value equal to Hazel_963_16000's name sends "Hazel" with the event.
            this.ExIssueEvent(EventCode.Logic_ChangeVoiceCharacter,VoiceOptionDic[value]);
        }

        private void OnResetGuideClick()
        {
            // Sends Guide_Reset and acts only on Common_Success; any other error code falls to
            // Default(null), and the view stays open.
            var p = RyAbsProtocol.Init(McLogicCode.Guide_Reset);
            p.SendProtocol(protocol =>
            {
              
                protocol.ErrorCode.Swith(protocol)
                    .Case((RyErrorCode.Common_Success.Value), p1 =>
                    {
                        // Status is switched to Guide and the view is closed before InitGuide. Its
                        // callback then resets the guide view, reloads camera data, returns the
                        // main scene to zero, re-enters the scene with its camera settings and
                        // tries to start the guide for ViewMain.
                        RyApp.Status = RyAppStatus.Guide;
                        CloseAndReturn();
                        RyAbsFrame.GetRyManager<McGuideManager>().InitGuide(()=>
                        {
                            McViewGuide.Instance.ResetState();
                            RyAbsFrame.GetRyData<McCameraData>().ReLoad();
                            RyAbsFrame.GetRyManager<global::Manager.McSceneClickManager>().SceneMainBackToZero();
                                    RyAbsFrame.StaticIssueEvent(EventCode.Scene_In,
                                SceneMain.Instance._CameraSettingInfo);
                            RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(ViewMain.Instance.RyViewId.Literals);
                        });


                    })
                    .Default(null);
                
            });
        }

        private void OnClickUserPrivacy()
        {
            Application.OpenURL(RyAbsFrame.GetRyData<StaticUrlData>().User_Privacy);
        }

        private void OnClickGameHelp()
        {
            Application.OpenURL(RyAbsFrame.GetRyData<StaticUrlData>().Game_Help);
        }

        void OnClickVoiceTest()
        {
            var info = new RuntimeVoiceRequestInfo("hello world 123 ",1,1);
            // Issues a runtime voice request for a fixed test sentence through
            // Logic_RequestRuntimVoice.
            this.ExIssueEvent(EventCode.Logic_RequestRuntimVoice, info);
        }

        void OnShareClick()
        {
            var sb = Application.persistentDataPath + "/ThirdShare/Img/";
            // The language here comes from RyAbsIl8NModule, not from the configer that
            // DrawFixedView reads.
            var il8n = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            // Chinese picks 1_Chinese.jpg and every other language picks 1_English.jpg; for
            // example, Japanese shares persistentDataPath + /ThirdShare/Img/1_English.jpg.
            var fileName = il8n == RyIl8nVersion.Chinese ? "1_Chinese.jpg" : "1_English.jpg";
            var path = sb + fileName;
            // Init is called before Insatnce is read, on every share.
            ShareSdkUtil.Init();
            ShareSdkUtil.Insatnce.ExecuteShare(path, null, null);
        }
        #endregion

    }
}
