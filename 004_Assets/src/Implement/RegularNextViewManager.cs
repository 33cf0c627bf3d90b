/*
 * Decides which screen, guide or notice follows when the main view or the sign-up view is shown.
 * OpenNextView sends the main view to OnMain and the sign-up view to OnViewSignUp. OnMain first
 * checks whether the user has checked in today and whether sign-up was already opened this
 * session. If neither holds, it raises View_OpenSignup. Otherwise both paths share one chain:
 * start the main guide if it is unfinished, or else open the in-main notice when there are local
 * notices and none has been opened yet. The "isOpenSignUp" flag lives in ExtraData and is cleared
 * when the app returns to the init screen.
 */
using System;
using System.Collections.Generic;
using Implement.View;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.View;
using Share_mc.Protocol;

namespace Implement
{
    public sealed class RegularNextViewManager : RyAbsManager
    {

        #region 静态

        /// <summary>
        /// Thread-static, so each thread lazily creates its own instance through Instance. The
        /// framework keeps whichever instance SetToFrame registers.
        /// </summary>
        [ThreadStatic] private static RegularNextViewManager _instance;


        private RegularNextViewManager()
        {
        }

        public static RegularNextViewManager Instance
        {
            get { return _instance ?? (_instance = new RegularNextViewManager()); }
        }

        /// <summary>
        /// 将管理器设置到框架中
        /// </summary>
        public static void SetToFrame()
        {
            // Registration happens once. The first call runs Init and hands the instance to the
            // framework; later calls only log.
            if (!RyAbsFrame.IsSetManager<RegularNextViewManager>())
            {
                RegularNextViewManager inst = Instance;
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

        protected override void RegisterCareEvent()
        {
            // Watching App_ReturnInit lets the sign-up flag be cleared, so after a return to init
            // the next OnMain treats sign-up as not yet shown.
            RyAbsFrame.StaticWatchEvent(EventCode.App_ReturnInit, OnReturnInit);
        }

        private void OnReturnInit(RyEventData eventData)
        {
            RyAbsFrame.GetRyData<ExtraData>().SaveData<bool>("isOpenSignUp",false,false);
        }

        /// <summary>
        /// The main guide has priority. The notice opens only when the guide is finished, no notice
        /// has been opened, and there is at least one local notice. A null or empty list ends the
        /// chain and opens nothing.
        /// </summary>
        private void OnViewSignUp()
        {
            var guideManager = RyAbsFrame.GetRyManager<McGuideManager>();

            if (!guideManager.isMainGuideFinish)
            {
                RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(ImplViewId.ViewMain.Literals);
            }
            else if (RyAbsFrame.GetRyData<NoticeData>().isOpenNotice == false)
            {
                List<LocalNotice> local = RyAbsFrame.GetRyData<NoticeData>().NoticeList;
                if (local == null || local.Count==0)
                {
                    return;
                }
                this.ExIssueEvent(EventCode.View_OpenNoticeInMain, null);
               
            }
        }

        /// <summary>
        /// 拉起主界面
        /// </summary>
        private void OnMain()
        {
            // The check-in status may be null, which counts as not checked in today.
            var signInData = RyAbsFrame.GetRyData<AbsUserData>().DtoCheckInStatus;

            bool isOpenSignUp = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("isOpenSignUp");

            // "Not checked in today" means there is no status, or the stored day-of-year differs
            // from today's. For example, LastChinkIn 45 read on day 46 leads into the sign-up
            // branch.
            if (signInData == null || signInData.LastChinkIn != DateTime.Now.DayOfYear)
            {
                // The flag stops sign-up from opening again in the same session. When it is
                // already set, control falls through to the same guide-or-notice chain used after
                // sign-up.
                if (isOpenSignUp == false)
                {
                    //今天尚未签到，则拉起签到界面
                    RyAbsFrame.StaticIssueEvent(EventCode.View_OpenSignup, null);
                }
                else
                {
                    var guideManager = RyAbsFrame.GetRyManager<McGuideManager>();

                    if (!guideManager.isMainGuideFinish)
                    {
                        RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(ImplViewId.ViewMain.Literals);
                    }
                    else if (RyAbsFrame.GetRyData<NoticeData>().isOpenNotice == false)
                    {
                        List<LocalNotice> local = RyAbsFrame.GetRyData<NoticeData>().NoticeList;

                        if (local == null || local.Count == 0)
                        {
                            return;
                        }
                        this.ExIssueEvent(EventCode.View_OpenNoticeInMain, null);
                    }
                }
            }
            else
            {
                // The user has already checked in today, so sign-up is skipped and only the
                // guide-or-notice chain runs.
                var guideManager = RyAbsFrame.GetRyManager<McGuideManager>();

                if (!guideManager.isMainGuideFinish)
                {
                    RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(ImplViewId.ViewMain.Literals);
                }
                else if (RyAbsFrame.GetRyData<NoticeData>().isOpenNotice == false)
                {
                    List<LocalNotice> local = RyAbsFrame.GetRyData<NoticeData>().NoticeList;
                    if (local == null || local.Count == 0)
                    {
                        return;
                    }
                    this.ExIssueEvent(EventCode.View_OpenNoticeInMain, null);

                }
            }
           
        }


        /// <summary>
        /// 拉起下一个界面
        /// </summary>
        /// <param name="currentViewId"></param>
        public void OpenNextView(RyViewId currentViewId)
        {
            // Only the main view and the sign-up view have a follow-up; any other view id does
            // nothing.
            if (currentViewId == ImplViewId.ViewMain)
            {
                OnMain();
            }
            else if (currentViewId == ImplViewId.ViewSignup)
            {
                OnViewSignUp();
            }
           
        }

    }
}
