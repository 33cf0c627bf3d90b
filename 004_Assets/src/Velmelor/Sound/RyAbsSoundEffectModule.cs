/*
 * Plays short sound effects in response to framework events and keeps their volume. The
 * constructor loads every sound-effect table record, binds the shared support component and
 * applies the configured volume. Play and click requests both go through LoadSoundEffect, which
 * asks the asset module to load a clip and passes PlaySoundEffect back, so playback waits for the
 * load. All handlers share one AudioSource, and currentVolume is the level that OpenSound
 * restores.
 */
using Velmelor.Asset;
using Velmelor.Data;
using UnityEngine;
using Velmelor.Frame;
using Velmelor.Extend;
using System.Collections.Generic;
using Rycommon.Frame;
using Rycommon.Event;
using System;

namespace Velmelor.Sound
{
    /// <summary>
    /// 音效模块
    /// </summary>
    public abstract class RyAbsSoundEffectModule : RyAbsModule
    {
        private readonly RySoundEffcetSupportComponent rySoundEffcetSupportComponent;
        private readonly List<LD_SoundEffectTable> soundEffectList;

        /// <summary>
        /// 音效暂存音量
        /// </summary>
        private float currentVolume = 1f;

        protected RyAbsSoundEffectModule()
        {
            soundEffectList =
                RyAbsFrame.GetRyModule<LocalData.RyAbsLocalDataModule>().GetAllRecord<LD_SoundEffectTable>();
            RySoundEffcetSupportComponent.Init(ref rySoundEffcetSupportComponent);
            InitSoundEffectVolume();
        }

        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.SoundEffect;
        }

        private void OpenSound(RyEventData eventData)
        {
            rySoundEffcetSupportComponent.AudioSource.volume = currentVolume;
        }

        private void CloseSound(RyEventData eventData)
        {
            // Only the AudioSource is muted; currentVolume keeps its value so OpenSound can bring
            // the same level back.
            rySoundEffcetSupportComponent.AudioSource.volume = 0;
        }

        private void OnVolumeChange(RyEventData eventData)
        {
            // The event data must be a boxed float, since an unboxing cast to float fails for a
            // boxed int or double.
            currentVolume = (float) eventData.Data;
            rySoundEffcetSupportComponent.AudioSource.volume = currentVolume;
        }

        private void OnPlayRequest(RyEventData eventData)
        {
            string soundFileName = Convert.ToString(eventData.Data);
            LoadSoundEffect(soundFileName);
        }

        private void TryPlayClick(RyEventData eventData)
        {
            string buttonName = Convert.ToString(eventData.Data);
            LD_SoundEffectTable soundEffectTable =
                soundEffectList.Find((s) => s.ButtonName == buttonName);
            if (soundEffectTable != null)
            {
                LoadSoundEffect(soundEffectTable.SoundEffectName);
            }
        }

        private void LoadSoundEffect(string soundEffectName)
        {
            RyAssetRequest assetRequest =
                new RyAssetRequest(RyAssetType.Sound_Effect, soundEffectName, soundEffectName, PlaySoundEffect);
            this.ExIssueEvent(RyEventCode.Asset_Load, assetRequest);
        }

        private void PlaySoundEffect(RyAssetRequest assetRequest)
        {
            AudioClip soundEffect = assetRequest.GetAsset<AudioClip>();
            // PlayOneShot plays alongside any clip already sounding instead of replacing it, so
            // quick repeated requests overlap.
            rySoundEffcetSupportComponent.AudioSource.PlayOneShot(soundEffect);
        }

        /// <summary>
        /// 初始化音效
        /// </summary>
        private void InitSoundEffectVolume()
        {
            rySoundEffcetSupportComponent.AudioSource.volume =
                RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.SoundEffectVolume;
        }

        public override void RegisterCareEvent()
        {
            base.RegisterCareEvent();
            this.ExWatchEvent(RyEventCode.SoundEffect_Play, this.OnPlayRequest);
            this.ExWatchEvent(RyEventCode.SoundEffect_TryPlayClick, TryPlayClick);
            this.ExWatchEvent(RyEventCode.App_SoundEffectVolumeChange, this.OnVolumeChange);
            this.ExWatchEvent(RyEventCode.SoundEffect_Open, OpenSound);
            this.ExWatchEvent(RyEventCode.SoundEffect_Close, CloseSound);
        }
    }
}
