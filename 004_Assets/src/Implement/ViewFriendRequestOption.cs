/*
 * Shows one pending friend application in a popup and lets the local user accept or refuse it.
 * InitData takes the applicant's DtoFriend from the view's Data and the pending list from
 * AbsFriendData. DrawFixedView then fills in the name, sex, nationality, frame, grade and level,
 * and ShowHead chooses between a downloaded head texture and an atlas sprite. Both buttons send a
 * protocol that carries the local nickname as receiver and the applicant's nickname as sender. On
 * success the view closes, the shared friend data is updated and its change notifications are
 * raised, and closing issues View_FriendRequestOptionReturn.
 */
using Assets.mccode.Item.Abs;
using Implement;
using Implement.View;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Implement
{
    public sealed class ViewFriendRequestOption : RyViewBase
    {
        /// <summary>
        /// ThreadStatic gives each thread its own cached instance, which Instance creates lazily on
        /// first access from that thread.
        /// </summary>
        [ThreadStatic]
        static ViewFriendRequestOption m_Instance;

        RyUEButton button_ensure;
        RyUEButton button_refuse;
        UISprite sprite_nationality;
        UISprite sprite_friend_head;
        UISprite sprite_sex;

        UISprite sprite_honor;
        UISprite sprite_friend_background;

        UILabel label_friend_name;
        UILabel label_exp_title;
        UITexture texture_friend_head;


        /// <summary>
        /// Applicant being shown, reassigned on every InitData, so the draw and click methods rely
        /// on InitData having run first.
        /// </summary>
        DtoFriend dtoFriend;
        /// <summary>
        /// Pending applications, searched by nickname so the stored entry can be removed after a
        /// reply; InitData replaces the initial empty list.
        /// </summary>
        List<DtoFriend> dtoFriendApplie_list = new List<DtoFriend>();
        

        private ViewFriendRequestOption()
            : base("view_friend_request_option", false,
                    RyViewType.Popup,
                    ImplViewId.ViewFriendRequestOption, ViewHasFixedType.Have)
        {
        }


        public static ViewFriendRequestOption Instance => m_Instance ?? (m_Instance = new ViewFriendRequestOption());

        protected override void InitData()
        {
            // Data must hold a DtoFriend, because the as cast yields null for any other type and
            // every draw and click path reads this object.
            dtoFriend = Data as DtoFriend;
            dtoFriendApplie_list = RyAbsFrame.GetRyData<AbsFriendData>().ApplyFriendData;
            
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            button_ensure = GetElement<RyUEButton>("button_ensure");
            button_refuse = GetElement<RyUEButton>("button_refuse");
           
            label_exp_title = GetElement<UILabel>("label_exp_title");
            label_friend_name = GetElement<UILabel>("label_friend_name");
            texture_friend_head = GetElement<UITexture>("texture_friend_head");
            sprite_nationality = GetElement<UISprite>("sprite_nationality");
            sprite_friend_head = GetElement<UISprite>("sprite_friend_head");
            sprite_sex = GetElement<UISprite>("sprite_sex");
            sprite_honor = GetElement<UISprite>("sprite_honor");
            sprite_friend_background = GetElement<UISprite>("sprite_friend_background");


        }


        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            // Handlers are assigned rather than added, so registering again replaces them instead
            // of stacking calls.
            button_refuse.OnClicked = OnClickRefuse;
            button_ensure.OnClicked = OnClickEnsure;

        }


        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {           
            label_friend_name.text = dtoFriend.NickName;
            // A missing sex or the string "None" maps to the "no_sex" sprite; any other value is
            // used directly as the sprite name.
            sprite_sex.spriteName = dtoFriend.Sex.IsNullOrEmpty() || dtoFriend.Sex.Equals("None") ? "no_sex" : dtoFriend.Sex;
            sprite_nationality.spriteName = dtoFriend.Nationality.IsNullOrEmpty() ? "Other" : dtoFriend.Nationality;
            sprite_friend_background.spriteName = dtoFriend.AvatarBox.IsNullOrEmpty() ? "head_outside_white" : dtoFriend.AvatarBox;
            // The grade record for LevelScore is looked up in StaticGradeData and turned into a
            // grade description, and that description's level string becomes the honor sprite
            // name.
            sprite_honor.spriteName = McUsing.GetGradeDesc(RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(dtoFriend.LevelScore)).GetGradeLevel();
            SetRyLabelForIl8n("label_request_title", "好友申请");
            SetRyLabelForIl8n("label_friend_request_ensure", "同意申请");
            SetRyLabelForIl8n("label_friend_request_refuse", "拒绝申请");


            // For example, an ExpLevel of 12 shows "Lv12".
            label_exp_title.text = "Lv" + dtoFriend.ExpLevel;
            ShowHead();
        }


        protected override void DrawDynamicView()
        {
        }


        void OnClickEnsure()
        {
            // The stored request is looked up before sending so the success callback removes that
            // entry; List.Find returns null when no nickname matches.
            DtoFriend applie_friend = GetMessageFriendApply(dtoFriend.NickName);
            string recieverNickName = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;
            RyAbsProtocol.Init(McLogicCode.Friend_AcceptApply)
                                .AppendData("receiverNickName", recieverNickName)
                                .AppendData("sendNickName", dtoFriend.NickName)
                                .SendProtocol((RyAbsProtocol protocol) =>
                                {
                                    // Only success and FRIEND_FRIENDS_EXIST have handlers;
                                    // Default(null) leaves any other code without a reaction here.
                                    protocol.ErrorCode.Swith(protocol)
                                        .Case(RyErrorCode.Common_Success, (s) =>
                                        {
                                            // The pending list is shortened before
                                            // FriendApplyDateChange fires and the friend is added
                                            // before FriendDateChange fires, so listeners see the
                                            // updated data.
                                            CloseAndReturn();
                                            RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "成功添加好友");
                                            RyAbsFrame.GetRyData<AbsFriendData>().DelRequest(applie_friend);
                                            RyAbsFrame.GetRyData<AbsFriendData>().FriendApplyDateChange();
                                            RyAbsFrame.GetRyData<AbsFriendData>().AddFriend(dtoFriend);
                                            RyAbsFrame.GetRyData<AbsFriendData>().FriendDateChange();


                                        })
                                        .Case(McErrorCode.FRIEND_FRIENDS_EXIST, (e) =>
                                        {
                                            // On this code the view stays open and the pending
                                            // request is left in place.
                                            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经是好友不能重复添加");

                                        })
                                        .Default(null);

                                });







        }


        void OnClickRefuse()
        {
            // The lookup happens before sending, the same as in OnClickEnsure.
            DtoFriend applie_friend = GetMessageFriendApply(dtoFriend.NickName);
            string recieverNickName = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;
            RyAbsProtocol.Init(McLogicCode.Friend_RefuseApply)
                                .AppendData("receiverNickName", recieverNickName)
                                .AppendData("sendNickName", dtoFriend.NickName)
                                .SendProtocol((RyAbsProtocol protocol) =>
                                {
                                    protocol.ErrorCode.Swith(protocol)
                                        .Case(RyErrorCode.Common_Success, (s) =>
                                        {
                                            // Refusing only removes the request and notifies; it
                                            // shows no tip and leaves the friend list unchanged.
                                            CloseAndReturn();
                                           
                                            RyAbsFrame.GetRyData<AbsFriendData>().DelRequest(applie_friend);
                                            RyAbsFrame.GetRyData<AbsFriendData>().FriendApplyDateChange();

                                        })
                                        .Default(null);

                                });


        }

        /// <summary>
        /// Nickname is the only match key, so when entries share a nickname the first one is
        /// returned.
        /// </summary>
        DtoFriend GetMessageFriendApply(string nickName)
        {
            DtoFriend request = dtoFriendApplie_list.Find(d => d.NickName.Equals(nickName));
            return request;

        }



        /// <summary>
        /// With no PngMd5 the atlas sprite is used at once; otherwise the head comes through
        /// GetSinglaHead's callback, and a null texture there also falls back to the atlas.
        /// </summary>
        void ShowHead()
        {
            if (dtoFriend.PngMd5.IsNullOrEmpty())
            {
                OnAtlasHead();
            }
            else
            {
                McUsing.GetSinglaHead(dtoFriend.UserId, dtoFriend.PngMd5, t =>
                {

                    if (t == null)
                    {
                        OnAtlasHead();
                    }

                    else
                    {
                        OnThridHead(t);
                    }
                });
            }
        }


        void OnAtlasHead()
        {
            SetSpriteAndTextureActive(true);
            // An empty HeadImage falls back to "head_000".
            sprite_friend_head.spriteName = dtoFriend.HeadImage.IsNullOrEmpty() ? "head_000" : dtoFriend.HeadImage;
        }


        void OnThridHead(Texture2D texture)
        {
            SetSpriteAndTextureActive(false);
            texture_friend_head.mainTexture = texture;
        }

        /// <summary>
        /// Keeps exactly one of the head sprite and the head texture visible.
        /// </summary>
        void SetSpriteAndTextureActive(bool isSprite)
        {
            sprite_friend_head.gameObject.SetActive(isSprite);
            texture_friend_head.gameObject.SetActive(!isSprite);
        }












        /// <summary>
        /// Lets other views react once this popup has finished closing.
        /// </summary>
        protected override void CloseCompleted()
        {
            this.ExIssueEvent(EventCode.View_FriendRequestOptionReturn);
        }


    }
}
