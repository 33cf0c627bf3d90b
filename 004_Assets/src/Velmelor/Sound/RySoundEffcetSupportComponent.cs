/*
 * Holds the single AudioSource that sound effects play through, taken from the same GameObject on
 * which the RequireComponent attribute keeps an AudioSource.
 */
using UnityEngine;
using Velmelor.Frame;

namespace Velmelor.Sound
{
    /// <summary>
    /// 音效支持组件
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public sealed class RySoundEffcetSupportComponent : RyMonoSingleton<RySoundEffcetSupportComponent>
    {
        private static bool isInited = false;

        private RySoundEffcetSupportComponent()
        {
        }

        /// <summary>
        /// 音效播放组件
        /// </summary>
        public AudioSource AudioSource { get; private set; }

        public static void Init(ref RySoundEffcetSupportComponent rySoundEffcetSupportComponent)
        {
            // After the first call this returns at once and leaves the ref argument untouched.
            if (isInited)
            {
                return;
            }
            rySoundEffcetSupportComponent = RySoundEffcetSupportComponent.Instance;
            RySoundEffcetSupportComponent.Instance.AudioSource = RySoundEffcetSupportComponent.Instance.GetComponent<AudioSource>();
            isInited = true;
        }
    }
}
