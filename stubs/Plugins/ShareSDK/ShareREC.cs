// Stand-in for ShareREC (screen recording and video sharing, namespaces cn.sharerec and com.mob): the device cannot
// record here, so IsAvailable() is false and the recorder calls do nothing.
using System;
using System.Collections;
using UnityEngine;

namespace cn.sharerec
{
    public static class ShareREC
    {
        public static bool IsAvailable()
        {
            return false;
        }

        public static void StartRecorder()
        {
        }

        public static void StopRecorder()
        {
        }

        public static void ShowShare()
        {
        }
    }
}

namespace com.mob
{
    public enum SocialPageType
    {
        Share,
    }

    public static class ShareREC
    {
        /// <summary>打开视频分享社区（没有录好的视频，只记日志）</summary>
        public static void openSocial(string title, Hashtable userData, SocialPageType pageType, Action onClosed)
        {
            Debug.Log("ShareREC: no recorded video to share (" + title + ")");
        }
    }
}
