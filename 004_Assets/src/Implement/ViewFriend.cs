/*
 * Drives a friends screen with four tabs: the friend list, recommendations, nickname search and
 * incoming friend requests. Data comes either straight from the AbsFriendData store or from events
 * and protocols whose callbacks then redraw a grid. The list, recommend and request paths show an
 * empty-state label or the scroll view, fill a Rygrid with cell components, and ask
 * RyCustomHeadManager for custom head images, which OnThridHeadSuccess saves and announces.
 * Recommendation requests are throttled by a timer whose create and complete callbacks flip two
 * flags. Listeners are attached in the Register overrides and detached in CloseClean, and
 * CleanInstance resets the throttle flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.View;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using UnityEngine;
using Rycommon.Event;
using Velmelor;
using Velmelor.UIExtendFrame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using Velmelor.Net;
using Rycommon;
using Mc;
using Velmelor.Timer;
using Velmelor.Enum;
using Share_mc.Protocol;
using DG.Tweening;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Implement.View;

namespace Implement
{
    public sealed class ViewFriend : RyViewBase
    {
        /// <summary>
        /// Because the field is thread-static, each thread that reads Instance gets its own lazily
        /// created view.
        /// </summary>
        [ThreadStatic]
        private static ViewFriend m_Instance;
        public static ViewFriend Instance
        {
            get
            {
                // The constructor is private, so this first-access creation is the only way an
                // instance is made.
                if (m_Instance == null)
                {
                    m_Instance = new ViewFriend();
                }
                return m_Instance;
            }
        }
        private ViewFriend() : base("view_friend", false, RyViewType.Normal, ImplViewId.ViewFriend, ViewHasFixedType.Have, true, false)
        {
        }

        /// <summary>
        /// Drawn by the friend tab button; filled in InitData and replaced whenever
        /// OnFriendListChange fires.
        /// </summary>
        private List<DtoFriend> allDtoFriends;              // 全部好友
        /// <summary>
        /// Holds the latest non-empty search result; an empty or null reply leaves it unchanged.
        /// </summary>
        private List<DtoFriend> friend_search_list = new List<DtoFriend>();
        /// <summary>
        /// Created on the first recommend click and handed to Timer_Destroy in CloseClean, but only
        /// when isCreateRecommendTImer is set.
        /// </summary>
        private RyCreateTimerInfo recommendTimerInfo;       // 推荐Timer
        private string recommendTimerName = "Friend_Recommend_Cool";
        /// <summary>
        /// Assigned by the recommend callbacks; UpdateRecommend itself draws from the store's
        /// RecommendFriendData.
        /// </summary>
        private List<DtoFriend> recommendFriend_list;       // 当前推荐网络请求到的数据
        private List<DtoFriendApply> requestFriend_list;    // 当前申请好友网络请求到的数据
        private List<FriendAndHead> FriendList_H;
        private List<FriendAndHead> FriendRecommendList_H;
        private List<FriendAndHead> FriendApplyList_H;
        /// <summary>
        /// True lets OnClickRecommend send a request; it drops to false when the cooldown timer is
        /// created or on a later request, and RecommendCoolCompleted sets it back.
        /// </summary>
        private bool isGetRecommendCool = true;             // 对于推荐，是否还在冷却中

        //common:
        private RyUEButton button_back;

        //friend list:
        private RyUEButton button_friend_list;
        private UIScrollView scroll_view_friend_list;
        private Rygrid _rygridFriendInfos;
        private RyLabel label_no_friend;

        //friend recommend:
        private Rygrid _rygridFriendInfosRecommend;
        private RyUEButton button_friend_recommend;
        private UIScrollView scroll_view_recommend;
        private RyLabel label_no_recommend;

        //friend search:
        private RyUEButton button_friend_search_search;
        private UIScrollView scroll_view_search;
        private UIInput input_friend_search;
        private Rygrid _rygridFriendInfosSearch;

        //friend request:
        private Rygrid _rygridFriendInfosRequest;
        private RyUEButton button_friend_request;
        private RyLabel label_no_request;
        private UIScrollView scroll_view_friend_request;
        private UIWidget widget_apply_red_point;
        private UILabel label_apply_red_num;

        //label:
        private UIToggle toggle_button_friend;
        private UIToggle toggle_button_recommend;
        private UIToggle toggle_button_request;
        
        //data:
        private bool isCreateRecommendTImer = false;        // 创建推荐计时器的flag
        private void PlaySoundEffect()
        {
			McUsing.SendSoundEffect(this, "soundeffect_click_new");
        }

        /// <summary>
        /// Friend cells only play the click sound; no other action is wired here.
        /// </summary>
        private void OnClickFriendCellItem(GridItemBase gridItemBase)
        {
            PlaySoundEffect();
        }
        

        /// <summary>
        /// Handles a tap on a recommended player: it refuses players already in the friend list,
        /// otherwise opens a confirmation dialog whose delegate sends the add-friend protocol.
        /// </summary>
        private void OnClickFriendRecommendCellItem(GridItemBase gridItemBase)
        {
            PlaySoundEffect();
            DtoFriend friend = gridItemBase.data as DtoFriend;
            // The check runs before any dialog opens, so an existing friend gets only a float tip
            // and no protocol is sent.
            if (RyAbsFrame.GetRyData<AbsFriendData>().IsFriend(friend))
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经是好友不能重复添加");
                return;
            }

            RyViewDialogInfo viewInfo = new RyViewDialogInfo("申请添加好友", friend.NickName, null, delegate
            {
                // The request identifies the target by nickname, not by user id.
                RyAbsProtocol.Init(McLogicCode.Friend_AddFriend)
                .AppendData("targetNickName", friend.NickName)
                .SendProtocol(delegate(RyAbsProtocol protocol)
                {
                    // Success, an already pending application and an existing friendship each get
                    // their own tip; any other code goes to Default.
                    protocol.ErrorCode.Swith<ushort, RyAbsProtocol>(protocol).Case(RyErrorCode.Common_Success.Value, delegate(RyAbsProtocol ap)
                        {
                            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "成功发送添加好友申请");
                        })
                        .Case(McErrorCode.FRIEND_APPLY_EXIST.Value, delegate(RyAbsProtocol ap)
                        {
                            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "您已经发送过好友申请了。");
                        })
                        .Case(McErrorCode.FRIEND_FRIENDS_EXIST.Value, delegate(RyAbsProtocol ap)
                        {
                            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经是好友不能重复添加");
                        })
                        .Default();
                });
            });

            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenDialogWithBlueBackground, viewInfo);
        }
        /// <summary>
        /// Chosen for grid items because its signature matches OnItemClick; the parameterless
        /// overload below serves the request tab button.
        /// </summary>
        private void OnClickFriendRequest(GridItemBase gridItemBase)
        {
            DtoFriend friend = gridItemBase.data as DtoFriend;

            this.ExIssueEvent(EventCode.View_OpenFriendRequestOption, friend);
            PlaySoundEffect();
        }

        private void OnClickSearchCellItem(GridItemBase gridItemBase)
        {
        }


        // exchange message:
        public void SetTab(RyEventData eventData)
        {
            // Unboxing cast, so the event data must be a ViewFriendTab; values other than the
            // three listed do nothing. The toggle is set before the handler so the highlighted tab
            // matches the content being redrawn.
            switch ((ViewFriendTab)eventData.Data)
            {
                case ViewFriendTab.Friend:
                    this.toggle_button_friend.value = true;
                    this.OnClickFriendList();
                    break;

                case ViewFriendTab.Recommend:
                    this.toggle_button_recommend.value = true;
                    this.OnClickRecommend();
                    break;

                case ViewFriendTab.Request:
                    this.toggle_button_request.value = true;
                    this.OnClickFriendRequest();
                    break;
            }
        }

        protected override void InitData()
        {
            // Seeds the cached friend list that the friend tab button draws.
            allDtoFriends = RyAbsFrame.GetRyData<AbsFriendData>().FriendsData;
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            button_friend_recommend = GetElement<RyUEButton>("button_friend_recommend");
            button_back = GetElement<RyUEButton>("button_back");
            button_friend_search_search = GetElement<RyUEButton>("button_friend_search_search");
            button_friend_request = GetElement<RyUEButton>("button_friend_request");
            button_friend_list = GetElement<RyUEButton>("button_friend_list");
            scroll_view_search = GetElement<UIScrollView>("scroll_view_search");
            _rygridFriendInfos = GetElement<Rygrid>("rygrid_friendInfos");
            _rygridFriendInfosRecommend = GetElement<Rygrid>("rygrid_friendInfos_recommend");
            _rygridFriendInfosRequest = GetElement<Rygrid>("rygrid_friendInfos_request");
            _rygridFriendInfosSearch = GetElement<Rygrid>("rygrid_friendInfos_search");
            scroll_view_friend_list = GetElement<UIScrollView>("scroll_view_friend_list");
            scroll_view_recommend = GetElement<UIScrollView>("scroll_view_recommend");
            scroll_view_friend_request = GetElement<UIScrollView>("scroll_view_friend_request");
            label_apply_red_num = GetElement<UILabel>("label_apply_red_num");
            widget_apply_red_point = GetElement<UIWidget>("widget_apply_red_point");
            input_friend_search = GetElement<UIInput>("input_friend_search");

            // The toggles live on the same objects as the tab buttons; if one lacks a UIToggle,
            // later writes to its value would throw.
            toggle_button_request = button_friend_request.GetComponent<UIToggle>();
            toggle_button_friend = button_friend_list.GetComponent<UIToggle>();
            toggle_button_recommend = button_friend_recommend.GetComponent<UIToggle>();
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            // Assignment replaces any earlier click callback rather than adding to it.
            button_back.OnClicked = new EventDelegate.Callback(Return);
            button_friend_recommend.OnClicked = new EventDelegate.Callback(OnClickRecommend);
            button_friend_search_search.OnClicked = new EventDelegate.Callback(OnClickSearchWithName);
            button_friend_request.OnClicked = new EventDelegate.Callback(OnClickFriendRequest);
            button_friend_list.OnClicked = new EventDelegate.Callback(OnClickFriendList);

            // These store subscriptions are removed again in CloseClean.
            RyAbsFrame.GetRyData<AbsFriendData>().OnFriendApplyChange += OnFriendApplyChange;
            RyAbsFrame.GetRyData<AbsFriendData>().OnFriendLlistChange += OnFriendListChange;

            //自动销毁组件
            AddAutoDestroyObject(_rygridFriendInfos);
            AddAutoDestroyObject(_rygridFriendInfosRecommend);
            AddAutoDestroyObject(_rygridFriendInfosRequest);
            AddAutoDestroyObject(_rygridFriendInfosSearch);
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
            // The red-point and request-option watches are removed in CloseClean.
            RyAbsFrame.StaticWatchEvent(EventCode.RedPoint_FriendUpdate, UpdateApplyRedPoint);
            RyAbsFrame.StaticWatchEvent(EventCode.View_FriendRequestOptionReturn, ReDrawRequestList);
            RyAbsFrame.StaticWatchEvent(EventCode.View_FriendChangeTab, SetTab);
        }

        protected override void DrawFixedView()
        {
            // These labels must be assigned before DrawFriendList runs at the end, because every
            // draw method toggles them.
            label_no_friend = SetRyLabelForIl8n("label_no_friend", "目前没有好友");
            label_no_request = SetRyLabelForIl8n("label_no_request", "当前没有好友申请");
            label_no_recommend = SetRyLabelForIl8n("label_no_recommend", "目前没有好友推荐");

            SetRyLabelForIl8n("label_input_firend_search", "请在此处输入要查找的昵称");
            SetRyLabelForIl8n("label_friend_title", "好友列表");
            SetRyLabelForIl8n("label_search_title", "查找");
            SetRyLabelForIl8n("label_recommend_title", "好友推荐");
            SetRyLabelForIl8n("label_request_title", "好友申请");

            SetRyLabelForIl8n("label_friend_list", "好友列表");
            SetRyLabelForIl8n("label_friend_search", "查找");
            SetRyLabelForIl8n("label_friend_recommend", "好友推荐");
            SetRyLabelForIl8n("label_friend_request", "好友申请");
            // Draws from the store directly instead of the cached allDtoFriends.
            List<DtoFriend> list = RyAbsFrame.GetRyData<AbsFriendData>().FriendsData;

            DrawFriendList(list);

        }

        // 绘制View界面（动态界面，每次数据发生变化的时候都会调用）
        protected override void DrawDynamicView()
        {
        }

        // 当界面关闭动画执行完成时调用此方法(这里是反注册事件的好地方)
        protected override void CloseCompleted()
        {
        }

        protected override void CloseClean()
        {
            base.CloseClean();
            // The timer is destroyed only if its create callback ran.
            if (this.isCreateRecommendTImer)
            {
                this.ExIssueEvent(RyEventCode.Timer_Destroy, this.recommendTimerInfo);
            }
            RyAbsFrame.ExRemoveEvent(EventCode.View_FriendRequestOptionReturn, ReDrawRequestList);
            RyAbsFrame.ExRemoveEvent(EventCode.RedPoint_FriendUpdate, UpdateApplyRedPoint);
            RyAbsFrame.GetRyData<AbsFriendData>().OnFriendApplyChange -= OnFriendApplyChange;
            RyAbsFrame.GetRyData<AbsFriendData>().OnFriendLlistChange -= OnFriendListChange;
        }

        protected override void CleanInstance()
        {
            // Restores the state in which the next recommend click creates a fresh timer.
            this.isGetRecommendCool = true;
            this.isCreateRecommendTImer = false;
        }

        protected override void InitCompleted()
        {
            // Asks the store for the red-point state, which is expected to come back through
            // RedPoint_FriendUpdate and UpdateApplyRedPoint.
            RyAbsFrame.GetRyData<AbsFriendData>().GetRedPoint();
            RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(RyViewId.Literals);
        }

        private void Return()
        {
            RyAbsFrame.StaticIssueEvent(EventCode.View_FriendReturn, this);
        }
        
        /// <summary>
        /// Shared completion for every GetHeads call in this class: it stores the returned heads
        /// and then raises Data_GetThridHeadSuccess.
        /// </summary>
        private void OnThridHeadSuccess(List<RyCustomHeadManager.Response_CustomHeadInfo> list)
        {
            RyAbsFrame.GetRyData<McThridHeadData>().SaveThridHead(list);
            this.ExIssueEvent(EventCode.Data_GetThridHeadSuccess);
        }
        private void OnClickFriendList()
        {
            DrawFriendList(allDtoFriends);
        }

        //获取并绘制好友列表
        private void DrawFriendList(List<DtoFriend> friendList)
        {
            // Null and empty lists both show the "no friends" label and hide the scroll view.
            if (friendList == null || friendList.Count == 0)
            {
                this.label_no_friend.SetActive(true);
                this.scroll_view_friend_list.gameObject.SetActive(false);
            }
            else
            {
                label_no_friend.SetActive(false);
                this.scroll_view_friend_list.gameObject.SetActive(true);
                List<RyCustomHeadManager.Request_CustomHeadInfo> Tlist = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
                // Only friends with a non-empty PngMd5 are sent for a head download.
                friendList.ForEach(f =>
                {
                    if (!f.PngMd5.IsNullOrEmpty())
                        McUsing.AddNoRepeat(Tlist, f.UserId, f.PngMd5);
                });

                SetRyGrid_Head(_rygridFriendInfos, friendList, "button_friend_cell", OnClickFriendCellItem);
                // Heads are requested after the grid is built, so the cells already exist when
                // OnThridHeadSuccess announces the result.
                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(Tlist, OnThridHeadSuccess);
            }
        }

        public void OnClickRecommend()
        {
            // Three states: on the first click no timer exists, so a timer created with 2f starts
            // and a list is requested; with a timer already made and cooling finished, a list is
            // requested and cooling starts again; while cooling, only a float tip is shown. Trace:
            // click one creates the timer and its callback sets cooling; a click before
            // RecommendCoolCompleted shows the tip; a click after it takes the second branch.
            if (this.isCreateRecommendTImer == false && this.isGetRecommendCool == true)
            {
                this.recommendTimerInfo = new RyCreateTimerInfo(this.recommendTimerName, this.RecommendCoolTimerCreateCallback, this.RecommendCoolCompleted, 2f);
                RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Create, this.recommendTimerInfo);
                RyAbsFrame.StaticIssueEvent(EventCode.Data_FriendRecommendList, null, delegate(object data)
                {
                    this.recommendFriend_list = data as List<DtoFriend>;
                    this.UpdateRecommend();
                });
            }
            else if (this.isCreateRecommendTImer == true && this.isGetRecommendCool == true)
            {
                // The existing timer is reused and not created again in this branch.
                RyAbsFrame.StaticIssueEvent(EventCode.Data_FriendRecommendList, null, delegate(object data)
                {
                    this.recommendFriend_list = data as List<DtoFriend>;
                    this.UpdateRecommend();
                });
                // From here only RecommendCoolCompleted can set the flag back to true.
                this.isGetRecommendCool = false;
            }
            else if (this.isGetRecommendCool == false)
            {
                // Also reached when no timer has been created yet but the flag is already false.
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "操作过于频繁，请稍后重试！");
            }
        }

        //获取并绘制好友推荐列表
        private void UpdateRecommend()
        {
            // Draws the store's recommend data, not the list passed to the event callback.
            List<DtoFriend> friendList = RyAbsFrame.GetRyData<AbsFriendData>().RecommendFriendData;
            if (friendList == null || friendList.Count == 0)
            {
                this.label_no_recommend.SetActive(true);
                this.scroll_view_recommend.gameObject.SetActive(false);
            }
            else
            {
                this.label_no_recommend.SetActive(false);
                this.scroll_view_recommend.gameObject.SetActive(true);
                List<RyCustomHeadManager.Request_CustomHeadInfo> Tlist = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
                friendList.ForEach(f =>
                {
                    // Unlike the other draw paths, entries are picked by an empty HeadImage, not
                    // by a non-empty PngMd5.
                    if (f.HeadImage.IsNullOrEmpty())
                        McUsing.AddNoRepeat(Tlist, f.UserId, f.PngMd5);
                });
                SetRyGrid_Head(_rygridFriendInfosRecommend, friendList, "button_friend_recommend_cell", OnClickFriendRecommendCellItem);
                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(Tlist, OnThridHeadSuccess);
                
            }
        }
        private void OnClickSearchWithName()
        {
            // Empty input and any name containing a space, such as "Tom Lee", are rejected locally
            // and never sent.
            if (input_friend_search.value.IsNullOrEmpty()
                || input_friend_search.value.Contains(" "))
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "请输入正确的昵称");
                return;
            }

            RyAbsProtocol.Init(McLogicCode.Friend_SeachFriend)
                         .AppendData("targetNickName", input_friend_search.value)
                         .SendProtocol(delegate(RyAbsProtocol protocol)
                         {
                             // Success draws the results through OnSearchSuccess, an unknown user
                             // shows a tip, and other codes go to Default.
                             protocol.ErrorCode
                                     .Swith<ushort, RyAbsProtocol>(protocol)
                                     .Case(RyErrorCode.Common_Success.Value, this.OnSearchSuccess)
                                     .Case(McErrorCode.USER_DONT_EXIST.Value, delegate(RyAbsProtocol ap)
                                     {
                                         this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "找不到该玩家");
                                     })
                                     .Default();

                         });

        }

        private void OnSearchSuccess(RyAbsProtocol protocol)
        {
            // A success code with a null or empty message falls to the error log below.
            List<DtoFriend> list = protocol.GetMessage<List<DtoFriend>>();
            if (list != null && list.Count != 0)
            {
                // The old result list is emptied before the field is pointed at the new one.
                this.friend_search_list.Clear();
                this.friend_search_list = list;
                List<RyCustomHeadManager.Request_CustomHeadInfo> Tlist = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
                list.ForEach(f =>
                {
                    if (!f.PngMd5.IsNullOrEmpty())
                        McUsing.AddNoRepeat(Tlist, f.UserId, f.PngMd5);
                });

                _rygridFriendInfosSearch.SetTemplate(list, "button_friend_search_cell", "button_friend_search_cell");
                List<Transform> list2 = _rygridFriendInfosSearch.GetEffectiveChildsList;
                // Select is lazy, so each FriendSearchCell is added while the loop iterates, and
                // every effective child gets a new component on each successful search.
                foreach (var lxcell in list2.Select(son => son.gameObject.AddComponent<FriendSearchCell>()))
                {
                    lxcell.Init(ViewRoot.name);
                }
                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(Tlist, OnThridHeadSuccess);
            }
            else
            {
                // Only a log entry is written; the grid keeps showing the previous results.
                RyDebuger.LogError("错误码success但get的数据为null");
            }
        }

        /// <summary>
        /// Shared grid fill for the list, recommend and request tabs, using one name for both
        /// template arguments; the click callback may be null.
        /// </summary>
        private void SetRyGrid_Head(Rygrid ryGrid, List<DtoFriend> list, string buttonName, OnItemClick ClickCallBack = null)
        {
            ryGrid.SetTemplate(list, buttonName, buttonName);
            ryGrid.OnItemClick = ClickCallBack;
            // The child count is read once into i, so the loop covers the children present right
            // after SetTemplate.
            for (int i = ryGrid.transform.childCount, j = 0; j < i; j++)
            {
                Transform item = ryGrid.GetChild(j);
                FriendCell item_cell = item.GetComponent<FriendCell>();
                // Existing FriendCell components are reused, so redrawing a grid does not add a
                // second cell component to a child.
                if (item_cell == null)
                {
                    item_cell = item.gameObject.AddComponent<FriendCell>();
                    item_cell.Init(ViewRoot.name);
                }
            }
        }

        public void UpdateRequestFriend() //在好友家子里面点击同意/拒绝后，刷新好友申请列表
        {
            //刷新好友申请列表
            List<DtoFriend> list = RyAbsFrame.GetRyData<AbsFriendData>().ApplyFriendData;
            // Always reads the store's apply list, so callers must update the store before
            // calling.
            DrawRequestFriendList(list);
        }

        

        //获取并绘制好友申请列表
        private void DrawRequestFriendList(List<DtoFriend> friendApplyList)
        {
            // Null and empty both show the "no requests" label and hide the scroll view.
            if (friendApplyList == null || friendApplyList.Count == 0)
            {
                this.label_no_request.SetActive(true);
                this.scroll_view_friend_request.gameObject.SetActive(false);
            }
            else
            {
                this.label_no_request.SetActive(false);
                this.scroll_view_friend_request.gameObject.SetActive(true);
                List<RyCustomHeadManager.Request_CustomHeadInfo> Tlist = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
                friendApplyList.ForEach(r =>
                {
                    if (!r.PngMd5.IsNullOrEmpty())
                        McUsing.AddNoRepeat(Tlist, r.UserId, r.PngMd5);
                });
                // Request cells open the accept/reject option view through the item-click overload
                // of OnClickFriendRequest.
                SetRyGrid_Head(_rygridFriendInfosRequest, friendApplyList, "button_friend_request_cell", OnClickFriendRequest);
                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(Tlist, OnThridHeadSuccess);
            }
        }

        private void OnClickFriendRequest()
        {
            // The returned data is ignored; the callback only signals that the store's apply list
            // can be redrawn.
            RyAbsFrame.StaticIssueEvent(EventCode.Data_FriendRequestList, null, delegate(object data)
            {
                this.UpdateRequestFriend();
            });
        }

        private void UpdateApplyRedPoint(RyEventData eventData)
        {
            // A null payload leaves the red point unchanged.
            if (eventData.Data != null)
            {
                // Unboxing cast, so the payload must be a boxed int; for example 3 shows "3" on
                // the red point and redraws the request list.
                int num = (int)eventData.Data;
                // Zero only hides the red point; the count label and request list are left as they
                // are.
                if (num != 0)
                {
                    this.label_apply_red_num.text = num.ToString();
                    this.widget_apply_red_point.gameObject.SetActive(true);
                    this.UpdateRequestFriend();
                }
                else
                {
                    this.widget_apply_red_point.gameObject.SetActive(false);
                }
            }
        }

        private void RecommendCoolTimerCreateCallback(RyTimer timer)
        {
            // Starting the timer and setting both flags here moves OnClickRecommend into its
            // cooling state.
            timer.Start();
            this.isGetRecommendCool = false;
            this.isCreateRecommendTImer = true;
        }

        private void RecommendCoolCompleted(RyTimer timer)
        {
            // Ends the cooldown; the timer object stays, so the next click takes the reuse branch.
            this.isGetRecommendCool = true;
        }

        private void ReDrawRequestList(RyEventData eventData)
        {
            // Reloads the full apply list from the server and redraws only on success; any other
            // code leaves the list unchanged.
            new ProtocolAllFriendApply()
            .SendProtocol(delegate(RyAbsProtocol protocol)
            {
                if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    this.UpdateRequestFriend();
                }
            });
        }

        public void GuideRecommendTab(System.Action callBack = null)
        {
            // Requests recommendations without the cooldown checks of OnClickRecommend and runs
            // the optional callback after drawing.
            RyAbsFrame.StaticIssueEvent(EventCode.Data_FriendRecommendList, null, delegate(object data)
            {
                this.recommendFriend_list = data as List<DtoFriend>;
                this.UpdateRecommend();
                if (callBack != null)
                {
                    callBack();
                }
            });
            // The other three tab toggles are switched off before the recommend toggle is switched
            // on.
            this.button_friend_list.gameObject.GetComponent<UIToggle>().value = false;
            this.button_friend_request.gameObject.GetComponent<UIToggle>().value = false;
            this.GetElement<RyUEButton>("button_friend_search").gameObject.GetComponent<UIToggle>().value = false;
            this.button_friend_recommend.GetComponent<UIToggle>().value = true;
        }

        private void OnFriendListChange(List<DtoFriend> friendList)
        {
            this.allDtoFriends = friendList;
            // The cache is always updated, but the grid is redrawn only while the friend tab is
            // selected.
            if (toggle_button_friend.value)
            {
                DrawFriendList(friendList);
            }
        }
        private void OnFriendApplyChange(List<DtoFriend> applyList)
        {
            // The request list is redrawn whichever tab is showing.
            DrawRequestFriendList(applyList);
        }
    }
}
