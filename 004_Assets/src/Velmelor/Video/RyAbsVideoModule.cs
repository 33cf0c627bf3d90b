/*
 * Play only logs the path and calls onPlayOver before it returns, so callers get the end callback
 * synchronously; Stop does nothing.
 */
using System;
using Rycommon.Debug;
using Rycommon.Frame;

namespace Velmelor.Video
{
    /// <summary>
    /// 视频模块：全屏播放视频，播放结束后回调
    /// </summary>
    public class RyAbsVideoModule : RyAbsModule
    {
        protected override void ResetServiceId()
        {
        }

        public void Play(string videoPath, Action onPlayOver)
        {
            RyDebuger.Log("播放视频：" + videoPath);
            // 没有可显示视频的画面，视频立即播放完毕
            if (onPlayOver != null)
            {
                onPlayOver();
            }
        }

        public void Stop()
        {
            // 视频在Play中已播放完毕，没有需要停止的画面
        }
    }
}
