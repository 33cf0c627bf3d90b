/*
 * Plays a splash sequence, fading each named image in and out on one UITexture, then issues
 * View_OpenNotice. InitData builds two paused, reusable alpha tweens and issues
 * Scene_EnterVrRoomForLogin. InitCompleted shows the current image and starts the main music. The
 * cycle runs ShowTexture, then slowlyIn, whose completion calls WaitFor. A timer of waitTime then
 * restarts slowlyOut, whose completion calls NextTexture, which shows the next image or issues the
 * event. With the constructor's values, one image takes about three seconds: one to fade in, one
 * to wait and one to fade out.
 */
using System.Collections.Generic;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Timer;
using Velmelor.View;
using Velmelor.View.Ngui;
using DG.Tweening;
using UnityEngine;

namespace View.ViewScript
{
    public sealed class ViewFlashLogo : RyViewBase
    {
        /// <summary>
        /// Sets a one-image sequence in which fade-in, wait and fade-out each last one second.
        /// </summary>
        private ViewFlashLogo() : base("view_flash_logo", false, Velmelor.View.RyViewType.Normal, Implement.View.ImplViewId.ViewFlashLogo, ViewHasFixedType.NotHave)
        {
            textureList = new List<string> { "game_logo" };
            slowlyInTime = 1f;
            waitTime = 1f;
            slowlyOutTime = 1f;
        }

        [System.ThreadStatic]
        private static ViewFlashLogo _instance;

        /// <summary>
        /// Created lazily, one per thread, because of the ThreadStatic field.
        /// </summary>
        public static ViewFlashLogo Instance
        {
            get { return _instance ?? (_instance = new ViewFlashLogo()); }
        }

        /// <summary>
        /// 显示图片的画布
        /// </summary>
        private UITexture texture_logo;
        /// <summary>
        /// 图片列表
        /// </summary>
        private List<string> textureList;
        /// <summary>
        /// 绘制了第几张图片
        /// </summary>
        private int textureIndex; 

        /// <summary>
        /// Built once in InitData and replayed for every image rather than recreated.
        /// </summary>
        private Tweener slowlyIn;
        private Tweener slowlyOut;
        /// <summary>
        /// 渐显时间
        /// </summary>
        private float slowlyInTime;
        /// <summary>
        /// 渐逝时间
        /// </summary>
        private float slowlyOutTime;
        /// <summary>
        /// 停留时间
        /// </summary>
        private float waitTime;

        /// <summary>
        /// 显示下一张
        /// </summary>
        private void NextTexture()
        {
            // The index advances before the bounds check; with one entry it goes from 0 to 1, 1 >=
            // 1, so the event is issued and no image follows.
            textureIndex++;

            if (textureIndex >= textureList.Count)
            {
                RyDebuger.Log("没有下一张了，打开下一个视图");
                this.ExIssueEvent(EventCode.View_OpenNotice);
                return;
            }

            ShowTexture(textureList[textureIndex]);
        }

        /// <summary>
        /// 显示图片
        /// </summary>
        /// <param name="textureName"></param>
        private void ShowTexture(string textureName)
        {
            // Only the name "game_logo" under the Chinese version is swapped for "game_logo_cn";
            // other names load unchanged.
            RyIl8nVersion version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            //如果是logo图片，靠版本区分
            if (textureName.Equals("game_logo") && version == RyIl8nVersion.Chinese)
            {
                textureName = "game_logo_cn";
            }
            
            //从resources文件夹加载资源
  
            Texture tempTexture = UnityEngine.Resources.Load(string.Format("texture/view/{0}", textureName)) as Texture;
            // Loads from Resources at texture/view/<name>; a missing asset or a non-Texture yields
            // null through 'as'.
            texture_logo.mainTexture = tempTexture;
            // Alpha is reset to 0 so the fade-in always starts from invisible, even though the
            // previous fade-out ended at 0.
            texture_logo.alpha = 0f;
            slowlyIn.Restart(true);
        }

        /// <summary>
        /// 等待
        /// </summary>
        private void WaitFor()
        {
            // After waitTime seconds, the timer's callback restarts the fade-out.
            this.SetInterVal(waitTime, OnTimerCallback);

            void OnTimerCallback(RyTimer timer)
            {
                slowlyOut.Restart(true);
            }
        }

        protected override void InitData()
        {
            // The lambdas read the texture_logo field when the tween plays, not when it is built,
            // so the field only needs to be set before ShowTexture. Pause stops the tween from
            // starting at creation, and SetAutoKill(false) keeps it alive after completion so
            // Restart can replay it.
            slowlyIn = DOTween.To(() => texture_logo.alpha, (x) => texture_logo.alpha = x, 1f, slowlyInTime).
                    SetEase(Ease.InOutQuad).Pause().OnComplete(WaitFor)
                    .SetAutoKill(false);

            // Mirrors slowlyIn, fading back to 0 and chaining to NextTexture instead of WaitFor.
            slowlyOut = DOTween.To(() => texture_logo.alpha, (x) => texture_logo.alpha = x, 0f, slowlyOutTime).
                SetEase(Ease.InOutQuad).Pause().OnComplete(NextTexture)
                    .SetAutoKill(false);

            this.ExIssueEvent(EventCode.Scene_EnterVrRoomForLogin);
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            texture_logo = GetElement<UITexture>("texture_logo");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
           
        }

        protected override void DrawDynamicView()
        {
        }

        protected override void InitCompleted()
        {
            // Starts the chain with the current index, which is 0 on a new instance.
            ShowTexture(textureList[textureIndex]);
            RyAbsFrame.StaticIssueEvent(RyEventCode.Music_Play, "music_main");
        }

        protected override void CloseClean()
        {
        }

    }
}
