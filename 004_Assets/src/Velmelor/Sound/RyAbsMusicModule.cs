/*
 * Plays looping background music through the AudioSource of a singleton component. A Music_Play
 * event or a PlayMusic(string) call requests the named music asset via Asset_Load.
 * MusicLoadCallback then assigns the clip and starts playback. A request for the name already set
 * is ignored. App_MusicVolumeChange updates both the stored volume and the source, Pause mutes and
 * pauses, and RePlay restores the stored volume and plays again. The constructor sets the starting
 * volume from the runtime config.
 */
using Rycommon.Event;
using Rycommon.Frame;
using Velmelor.Asset;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using System;
using UnityEngine;


namespace Velmelor.Sound
{
    public abstract class RyAbsMusicModule : RyAbsModule
    {
        /// <summary>
        /// Field initializers run before the constructor body, so InitMusicVolume finds the
        /// component and its AudioSource already in place.
        /// </summary>
        private readonly RyMusicSupportComponent ryMusicSupportComponent = RyMusicSupportComponent.Init();


        private string currentMusicName;
        /// <summary>
        /// Only VolumeChange updates this value, and RePlay reapplies it.
        /// </summary>
        private float currentVolume = 1.0f;

        protected RyAbsMusicModule()
        {
            InitMusicVolume();
        }

        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Music;
        }

        private void PlayMusic(RyEventData eventData)
        {
            string musicName = Convert.ToString(eventData.Data);
            // currentMusicName is set before the asset arrives, so a second request for the same
            // name while it is still loading is also ignored.
            if (musicName == currentMusicName)
            {
                return;
            }
            ryMusicSupportComponent.AudioSource.loop = true;
            currentMusicName = musicName;
            RyAssetRequest assetRequest = new RyAssetRequest(RyAssetType.Music, musicName, musicName, MusicLoadCallback, false);
            this.ExIssueEvent(RyEventCode.Asset_Load, assetRequest);
        }

        protected void PlayMusic(string musicName)
        {
            if (musicName == currentMusicName)
            {
                return;
            }
            currentMusicName = musicName;
            ryMusicSupportComponent.AudioSource.loop = true;
            RyAssetRequest assetRequest = new RyAssetRequest(RyAssetType.Music, musicName, musicName, MusicLoadCallback, false);
            this.ExIssueEvent(RyEventCode.Asset_Load, assetRequest);
        }

        private void MusicLoadCallback(RyAssetRequest assetRequest)
        {
            AudioClip clip = assetRequest.GetAsset<AudioClip>();
            ryMusicSupportComponent.AudioSource.clip = clip;
            ryMusicSupportComponent.AudioSource.Play();
        }



        private void VolumeChange(RyEventData eventData)
        {
            // Data must be a boxed float: any other type throws InvalidCastException on unboxing.
            currentVolume = (float)eventData.Data;
            ryMusicSupportComponent.AudioSource.volume = currentVolume;
        }

        private void RePlay()
        {
            ryMusicSupportComponent.AudioSource.volume = currentVolume;
            ryMusicSupportComponent.AudioSource.Play();
        }

        private void Pause()
        {
            // Sets the volume to 0 as well as pausing, and RePlay later restores currentVolume.
            ryMusicSupportComponent.AudioSource.volume = 0;
            ryMusicSupportComponent.AudioSource.Pause();
        }

        private void InitMusicVolume()
        {
            var configer = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>();
            ryMusicSupportComponent.AudioSource.volume = configer.RtConfig.MusicVolume;
        }


        public override void RegisterCareEvent()
        {
            base.RegisterCareEvent();
            this.ExWatchEvent(RyEventCode.Music_Play, PlayMusic);
            this.ExWatchEvent(RyEventCode.App_MusicVolumeChange, VolumeChange);
        }

        /// <summary>
        /// RequireComponent makes Unity add an AudioSource along with this component, so
        /// GetComponent in Init finds one.
        /// </summary>
        [RequireComponent(typeof(AudioSource))]
        public sealed class RyMusicSupportComponent : RyMonoSingleton<RyMusicSupportComponent>
        {
            public AudioSource AudioSource { get; private set; }

            /// <summary>
            /// Stores the singleton's AudioSource each time it is called and returns that
            /// singleton.
            /// </summary>
            public static RyMusicSupportComponent Init()
            {
                Instance.AudioSource = Instance.GetComponent<AudioSource>();
                return Instance;
            }
        }
    }
}
