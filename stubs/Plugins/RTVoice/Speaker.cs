// Stand-in for Crosstales RTVoice (text-to-speech): Speaker.Speak raises OnSpeakStart then OnSpeakComplete at once and
// plays no audio; Voice and SpeakEventArgs carry the values.
using System;
using UnityEngine;
using Crosstales.RTVoice.Model;
using Crosstales.RTVoice.Model.Event;

namespace Crosstales.RTVoice
{
    public class Speaker : MonoBehaviour
    {
        public static event EventHandler<SpeakEventArgs> OnSpeakStart;
        public static event EventHandler<SpeakEventArgs> OnSpeakComplete;

        /// <summary>
        /// 朗读文本（替身不发声，立即开始并完成），返回本次朗读的 id
        /// </summary>
        public static string Speak(string text, AudioSource source = null, Voice voice = null, bool speakImmediately = true,
            float rate = 1f, float volume = 1f, string outputFile = "", float pitch = 1f)
        {
            var args = new SpeakEventArgs(Guid.NewGuid().ToString(), text, voice);
            Debug.Log("RTVoice: speak \"" + text + "\" voice=" + (voice == null ? "default" : voice.Name));
            if (OnSpeakStart != null) OnSpeakStart(null, args);
            // OnSpeakComplete is raised before Speak returns, so completion handlers run inside
            // the call; RTVoice raises it later, once the spoken audio has finished.
            if (OnSpeakComplete != null) OnSpeakComplete(null, args);
            return args.Uid;
        }

        /// <summary>停止朗读（替身没有进行中的朗读）</summary>
        public static void Silence()
        {
        }
    }
}

namespace Crosstales.RTVoice.Model
{
    public class Voice
    {
        public readonly string Name;
        public readonly string Description;
        public readonly string Gender;
        public readonly string Age;
        public readonly string Culture;

        public Voice(string name, string description, string gender, string age, string culture)
        {
            Name = name;
            Description = description;
            Gender = gender;
            Age = age;
            Culture = culture;
        }
    }
}

namespace Crosstales.RTVoice.Model.Event
{
    public class SpeakEventArgs : EventArgs
    {
        public readonly string Uid;
        public readonly string Text;
        public readonly Voice Voice;

        public SpeakEventArgs(string uid, string text, Voice voice)
        {
            Uid = uid;
            Text = text;
            Voice = voice;
        }
    }
}
