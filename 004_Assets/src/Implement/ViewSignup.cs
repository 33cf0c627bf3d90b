/*
 * Shows a seven-day check-in panel and lets the player claim today's reward. The seven reward
 * cells are split across an upper grid of three and a lower grid of four. InitData builds one
 * SignUpCellData per day from the user's check-in rewards. DrawFixedView then works out which day
 * is today from the stored status (day count and last check-in day of year) and binds the grids.
 * Clicking a cell or the day-seven button sends a check-in request; on success the status in
 * AbsUserData advances and the matching cell is marked as collected. A last check-in day later
 * than today's is handled as a date in the previous year.
 */
using System.Collections.Generic;
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Frame;
using Velmelor.Timer;
using Velmelor.Enum;
using Share_mc.Protocol;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.Extend;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Implement.View;
using Rycommon;

namespace Implement
{
    public sealed class ViewSignup : RyViewBase
    {
        /// <summary>
        /// [ThreadStatic] gives each thread its own lazily created instance through Instance.
        /// </summary>
        [System.ThreadStatic]
        private static ViewSignup m_Instance;

        #region Data
        /// <summary>
        /// Always seven entries, Day 1 to 7 in order, built in InitData; SetRyGrid's GetRange(0, 3)
        /// and GetRange(3, 4) depend on that count.
        /// </summary>
        List<SignUpCellData> signUpCellDataList;
        #endregion

        #region Element
        private RyUEButton button_return;
        private RyUEButton button_day_seven;

        DtoCheckInReward dtoCheckInReward;
        Rygrid rygrid_signup_up;
        Rygrid rygrid_signup_bottom;
        #endregion

        private readonly List<string> RewardList = new List<string>();

        /// <summary>
        /// Read from AbsUserData in InitData; SetNewSignUp replaces it and writes the new object
        /// back to AbsUserData, so both refer to the same status.
        /// </summary>
        private DtoCheckInStatus dtoCheckInStatus;

        #region Private Method
        /// <summary>
        /// Passes the prefab name "view_signup", the Top view type and the ViewSignup id to the
        /// base view.
        /// </summary>
        private ViewSignup()
            : base("view_signup", false, RyViewType.Top, ImplViewId.ViewSignup, ViewHasFixedType.Have, false, true, false,null)
        { }

        /// <summary>
        /// Refuses locally when LastChinkIn already equals today's day of year. Otherwise it sends
        /// the check-in request and routes the reply by error code: success goes to
        /// OnCheckInSuccess, "already checked in today" shows the same tip, and any other code has
        /// no handler.
        /// </summary>
        private void OnClickButtonSignUp()
        {
            int today = System.DateTime.Now.DayOfYear;
            if (today == dtoCheckInStatus.LastChinkIn) //同一天，点击则提示已签到
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "你已经签到");
                return;
            }
            RyAbsProtocol.Init(McLogicCode.CheckIn_CheckIn).
                SendProtocol(p =>
                {
                    p.ErrorCode.Swith(p).
                         Case(((RyUshortEnum)RyErrorCode.Common_Success).Value, OnCheckInSuccess)
                        .Case(((RyUshortEnum)McErrorCode.CheckIn_TodayYet).Value, protocol =>
                        {
                            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "你已经签到");
                        })
                        .Default(null);
                });
        }
        /// <summary>
        /// Advances the shared check-in count and marks the newly earned cell, reading the status
        /// from AbsUserData through a local that hides the field. The count wraps from 7 back to 1,
        /// so 3 becomes 4 and 7 becomes 1. LastChinkIn becomes today's day of year, so a second
        /// click today is refused by OnClickButtonSignUp.
        /// </summary>
        private void OnCheckInSuccess(RyAbsProtocol protocol)
        {
            string message = "成功签到";
            this.CreateFloatTipView(message);

            PlaySoundEffect();

            //DtoCheckInStatus ->记录当前签到,已签到日期
            DtoCheckInStatus dtoCheckInStatus = RyAbsFrame.GetRyData<AbsUserData>().DtoCheckInStatus;

            if (dtoCheckInStatus.CheckInCount < 7)
            {
                dtoCheckInStatus.CheckInCount++;
            }
            else if (dtoCheckInStatus.CheckInCount == 7)
            {
                dtoCheckInStatus.CheckInCount = 1;
            }
            int tempDay = RyAbsFrame.GetRyData<AbsUserData>().DtoCheckInStatus.CheckInCount;
            RyAbsFrame.GetRyData<AbsUserData>().DtoCheckInStatus.LastChinkIn = System.DateTime.Now.DayOfYear;

            // The user extend data from the reply is stored even when it is null; the null case is
            // only logged.
            DtoUserExtend dtoUserExtend = protocol.GetMessage<DtoUserExtend>();
            if (dtoUserExtend == null)
            {
                RyDebuger.LogError("返回的userEx为空");
            }
            RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoUserExtend;

            // Maps the day to a grid child: days 1 to 3 are children 0 to 2 of the upper grid, and
            // days 4 to 7 are children 0 to 3 of the lower grid, so day 5 is lower child 1. This
            // relies on SetRyGrid having laid the children out in Day order with a SignupCell on
            // each.
            if (tempDay <= 3)
            {
                rygrid_signup_up.transform.GetChild(tempDay - 1).GetComponent<SignupCell>().SetStateGot();
            }
            else
            {
                rygrid_signup_bottom.transform.GetChild(tempDay - 4).GetComponent<SignupCell>().SetStateGot();
            }

            DtoCheckInStatus d = RyAbsFrame.GetRyData<AbsUserData>().DtoCheckInStatus;
            RyDebuger.Log(string.Format("签到成功、上次日期：{0}，今天日期：{1}，签到日数：{2}，tempDay：{3}",
 d.LastChinkIn, System.DateTime.Now.DayOfYear, d.CheckInCount, tempDay));
            // Tells other listeners through Logic_SignUpSuccess that the check-in succeeded.
            this.ExIssueEvent(EventCode.Logic_SignUpSuccess);
        }
        private void PlaySoundEffect()
        {
            McUsing.SendSoundEffect(this, "soundeffect_mail_task_checkin_get");
        }
        /// <summary>
        /// Decides which cell is today from LastChinkIn and CheckInCount and applies it through
        /// SetToday. Worked case: last 100, count 3, today 101 gives SetToday(101 - 100 + 3) = 4.
        /// If today is still 100, it gives 3, the day already taken.
        /// </summary>
        private void SetCheckInStatusAndToday()
        {
            if (dtoCheckInStatus == null)
            {
                SetNewSignUp();
            }

            // && binds tighter than ||, so this resets when both fields are zero or when the last
            // check-in is earlier than yesterday; after a reset the count is 0 and the next test
            // picks day 1.
            if (dtoCheckInStatus.CheckInCount == 0 && dtoCheckInStatus.LastChinkIn == 0
                || dtoCheckInStatus.LastChinkIn < System.DateTime.Now.DayOfYear-1)
            {
                SetNewSignUp();
            }
            //防止：年夜和年初重叠
            if (dtoCheckInStatus.CheckInCount == 0 ||
                (dtoCheckInStatus.LastChinkIn + 1 < System.DateTime.Now.DayOfYear ||
            (System.DateTime.Now.DayOfYear == dtoCheckInStatus.LastChinkIn + 1) //当天等下一天
            && (dtoCheckInStatus.CheckInCount == 7))) //上次为7天，不清零，仍然设置为新的
            {
                // Reached when the count is zero, when more than one day has passed, or when
                // yesterday completed day 7, so a finished week starts over at day 1.
                SetToday(1);
            }
            else if (dtoCheckInStatus.LastChinkIn > System.DateTime.Now.DayOfYear) //上次年份较大
            {
                // A last check-in day larger than today's belongs to the previous year, for
                // example last 365 and today 2.
                SetPassYear();
            }
            else
            {
                SetToday(System.DateTime.Now.DayOfYear - dtoCheckInStatus.LastChinkIn +
            dtoCheckInStatus.CheckInCount);
            }

        }
        /// <summary>
        /// Creates an empty status with count 0 and last check-in yesterday, then stores it in
        /// AbsUserData. On 1 January the last day becomes 0.
        /// </summary>
        private void SetNewSignUp()
        {
            dtoCheckInStatus = new DtoCheckInStatus()
            {
                CheckInCount = 0,
                LastChinkIn = (System.DateTime.Today.DayOfYear-1)
            };
            RyAbsFrame.GetRyData<AbsUserData>().DtoCheckInStatus = dtoCheckInStatus;
        }

        /// <summary>
        /// 去年的
        /// </summary>
        private void SetPassYear() 
        {
            // Compares the last check-in with the length of the previous year, 366 if that year
            // was a leap year and 365 otherwise. Only a check-in on that year's final day keeps
            // the count, and only when today is 1 January, where SetToday gets the stored count.
            // An earlier day resets to day 1, and a larger value runs no branch and leaves the
            // cell states unchanged.
            System.DateTime dateTime = System.DateTime.Now;
            int passYear = System.DateTime.IsLeapYear(dateTime.Year - 1) ? 366 : 365; 
            if(dtoCheckInStatus.LastChinkIn<passYear)
            {
                SetNewSignUp();
                SetToday(1);
            }
            else if (dtoCheckInStatus.LastChinkIn==passYear)
            {
                if(dateTime.DayOfYear==1)//当天正好跨年新年第一天
                {
                    SetToday(dtoCheckInStatus.CheckInCount);
                }
                else
                {
                    SetNewSignUp();
                    SetToday(1);
                }
            }          
        }
        /// <summary>
        /// Marks each cell relative to the given day: equal is Today, lower is Before, higher is
        /// After. A value of 0 makes every cell After, and 8 makes every cell Before.
        /// </summary>
        private void SetToday(int today)           
        {
            signUpCellDataList.ForEach(s =>
            {
                if (s.Day == today)
                {
                    s.dayType = SignUpCellData.DaysType.Today;
                }
                else if (s.Day < today)
                {
                    s.dayType = SignUpCellData.DaysType.Before;
                }
                else
                {
                    s.dayType = SignUpCellData.DaysType.After;
                }
            });
        }

        /// <summary>
        /// Must run after SetCheckInStatusAndToday so the cell data already carries its day types
        /// when bound. Both grids use the "button_day_cell" template and the shared click handler.
        /// Any child without a SignupCell gets one added and initialised with the view root name.
        /// </summary>
        private void SetRyGrid()
        {
            List<SignUpCellData> listUp = signUpCellDataList.GetRange(0, 3);
            List<SignUpCellData> listBottom = signUpCellDataList.GetRange(3, 4);

            rygrid_signup_up.SetTemplate(listUp, "button_day_cell", "button_day_cell");
            rygrid_signup_up.OnItemClick = OnClickSignup;
            for (int i = 0; i < rygrid_signup_up.transform.childCount; i++)
            {
                Transform child = rygrid_signup_up.transform.GetChild(i);
                SignupCell cell = child.GetComponent<SignupCell>();
                if (cell == null)
                {
                    cell = child.gameObject.AddComponent<SignupCell>();
                    cell.Init(ViewRoot.name);
                }
            }

            rygrid_signup_bottom.SetTemplate(listBottom, "button_day_cell", "button_day_cell");
            rygrid_signup_bottom.OnItemClick = OnClickSignup;
            for (int i = 0; i < rygrid_signup_bottom.transform.childCount; i++)
            {
                Transform child = rygrid_signup_bottom.transform.GetChild(i);
                SignupCell cell = child.GetComponent<SignupCell>();
                if (cell == null)
                {
                    cell = child.gameObject.AddComponent<SignupCell>();
                    cell.Init(ViewRoot.name);
                }
            }
        }
        /// <summary>
        /// Chooses by the clicked cell's day type: Today requests the check-in, Before shows the
        /// already-checked-in tip, and After shows a not-yet tip.
        /// </summary>
        private void OnClickSignup(GridItemBase gridItemBase)
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            SignUpCellData item = gridItemBase.data as SignUpCellData;
            if (item.dayType == SignUpCellData.DaysType.Today)
            {
                OnClickButtonSignUp();
            }
            else if (item.dayType == SignUpCellData.DaysType.Before)
            {
                RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "你已经签到");
            }
            else if (item.dayType == SignUpCellData.DaysType.After)
            {
                RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "别着急，还没到时间呢。");
            }
        }
        /// <summary>
        /// The day-seven button checks in when today directly follows a check-in that reached count
        /// 6. With count 7 on the same day it still calls OnClickButtonSignUp, which refuses
        /// because the day matches; anything else shows the not-yet tip.
        /// </summary>
        private void OnClickDaySeven()
        {
            if ((System.DateTime.Now.DayOfYear == dtoCheckInStatus.LastChinkIn + 1 &&
                dtoCheckInStatus.CheckInCount == 6))
            {
                OnClickButtonSignUp();
            }
            else if (System.DateTime.Now.DayOfYear == dtoCheckInStatus.LastChinkIn &&
                dtoCheckInStatus.CheckInCount == 7)
            {
                OnClickButtonSignUp();
            }
            else
            {
                RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "别着急，还没到时间呢。");
            }
        }

        /// <summary>
        /// Plays the click sound and issues View_SignUpReturn carrying this view.
        /// </summary>
        private void OnClickReturn()
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            this.ExIssueEvent(EventCode.View_SignUpReturn, this);
        }

        #endregion

        #region Public Method
        public static ViewSignup Instance
        { get { return m_Instance ?? (m_Instance = new ViewSignup()); } }
        #endregion

        #region Override Method
        /// <summary>
        /// Requires DtoCheckInReward in AbsUserData to be set; its First to Seventh fields become
        /// the rewards for days 1 to 7.
        /// </summary>
        protected override void InitData()
        {
            dtoCheckInReward = RyAbsFrame.GetRyData<AbsUserData>().DtoCheckInReward;
            dtoCheckInStatus = RyAbsFrame.GetRyData<AbsUserData>().DtoCheckInStatus;
            signUpCellDataList = new List<SignUpCellData>()
            { new SignUpCellData(dtoCheckInReward.First,1),
                new SignUpCellData(dtoCheckInReward.Second,2),
                new SignUpCellData(dtoCheckInReward.Third,3),
                new SignUpCellData(dtoCheckInReward.Fourth,4),
                new SignUpCellData(dtoCheckInReward.Fifth,5),
                new SignUpCellData(dtoCheckInReward.Sixth,6),
                new SignUpCellData(dtoCheckInReward.Seventh,7),
            };
        }
        protected override void InitExternalUiElement()
        { }
        protected override void InitFixdeElement()
        {
            button_day_seven = GetElement<RyUEButton>("button_day_seven");

            rygrid_signup_up = GetElement<Rygrid>("rygrid_signup_up");
            rygrid_signup_bottom = GetElement<Rygrid>("rygrid_signup_bottom");
            button_return = GetElement<RyUEButton>("button_return");

        }
        protected override void InitDynamicElement()
        { }
        protected override void RegisterFixedEvent()
        {
            button_day_seven.OnClicked = OnClickDaySeven;
            button_return.OnClicked = OnClickReturn;
        }
        protected override void RegisterDynamicEvent()
        { }
        protected override void RegisterExternalEvent()
        { }
        /// <summary>
        /// Runs on each entry to the view, so today's cell is recomputed from the current status
        /// before the grids are bound.
        /// </summary>
        protected override void DrawFixedView()//进入此界面才绘制
        {
            SetCheckInStatusAndToday();
            SetRyGrid();
            //多语言设置
            SetRyLabelForIl8n("label_sign_up_title", "签到");
            SetRyLabelForIl8n("label_return", "关闭");
        }
        protected override void DrawDynamicView()
        { }
        /// <summary>
        /// Turns off free view in the main scene and lets ItemManager try to open the new-player
        /// gift view. It also records "isOpenSignUp" as true in ExtraData.
        /// </summary>
        protected override void InitCompleted()
        {
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_SceneMain_SetFreeView, false);

            RyAbsFrame.GetRyManager<ItemManager>().TryOpenViewNewPlayerGift();

            RyAbsFrame.GetRyData<ExtraData>().SaveData("isOpenSignUp", true, false);



        }
        /// <summary>
        /// Restores free view in the main scene, undoing InitCompleted.
        /// </summary>
        protected override void CloseClean()
        {
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_SceneMain_SetFreeView, true);
        }
        protected override void CloseCompleted()
        { }

        /// <summary>
        /// Clicking the background closes this view and asks RegularNextViewManager to open the
        /// view that follows this one.
        /// </summary>
        protected override void OnClickWidgetRoot()
        {
            CloseAndReturn();
            RyAbsFrame.GetRyManager<RegularNextViewManager>().OpenNextView(RyViewId);
        }
        #endregion
    }

}
