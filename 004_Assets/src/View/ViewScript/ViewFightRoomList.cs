/*
 * Shows the fight-room lobby: a grid of online friends with their custom heads, and a grid of
 * fight rooms that the player can list, create, enter or quick-match into over a socket. Room data
 * passes through the shared ExtraData store under the query-complete event key: the query response
 * is cached there, and the change, enter and recycle push handlers each read that cached list,
 * patch it and redraw the room grid. The friend grid is built only after the head manager calls
 * back with fetched textures. InitCompleted must set socketModule before any button sends a
 * message, and CloseClean removes the same four event watches that RegisterFixedEvent adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.View;
using Dorvilio.Socket;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Share_mc;
using Share_mc.Protocol;
using UnityEngine;

namespace View.ViewScript
{
    public sealed class ViewFightRoomList : Velmelor.View.Ngui.RyViewBase
    {
        public const string SOCKET_CURRENT_SELECT_ROOM = "SOCKET_CURRENT_SELECT_ROOM";
        /// <summary>
        /// Per-thread singleton storage: because of ThreadStatic, each thread that reads Instance
        /// lazily gets its own view object.
        /// </summary>
        [ThreadStatic] static ViewFightRoomList _instance;
        RyAbsSocketModule socketModule;

        /// <summary>
        /// Shared key/value store holding the cached room list; several handlers below read it,
        /// mutate it and save it back under the same key.
        /// </summary>
        ExtraData _extraData = RyAbsFrame.GetRyData<ExtraData>();
        UIWidget widget_on_matching;
        Rygrid rygrid_room_list;
        Rygrid rygrid_friend_list;
        UISlider slider_exp;
        UITexture texture_head;
        UITexture texture_QR_code;
        RyUEButton button_share;
        RyUEButton button_user_info;
        RyUEButton button_log_out;
        RyUEButton button_return;
        RyUEButton button_creat_room;
        RyUEButton button_room_list;
        RyUEButton button_quick_mate;
        UISprite sprite_rank_logo;
        UISprite sprite_sex;
        UISprite sprite_head;
        UISprite sprite_nationality;
        UILabel label_exp;
        UILabel label_current_activity;
        UILabel label_cycle_time;
        UILabel label_name;
        UILabel label_rank_name;
        UILabel label_rank_socre;
        UILabel label_sex;
        UILabel label_star_count;
        UILabel label_player_level;
        UILabel label_no_friend_online, label_matching_desc;
        RyLabel label_no_room;

        DtoUserExtend userExtend;
        /// <summary>
        /// Online friends passed in through the open event's data; null or empty shows the "no
        /// friend online" label instead of a grid.
        /// </summary>
        List<DtoUserExtend> OnlineUserList;
        List<UserExtendAndHead> OnlineUserExtendHeadList;
        DtoFightRoomQueryResp FightRoomQueryResp;


        ViewFightRoomList() : base("view_fight_room_list", false, RyViewType.Normal, ImplViewId.ViewFightRoomList) {
        }

        public static ViewFightRoomList Instance => _instance ?? (_instance = new ViewFightRoomList());


        private void OnClickReturn() {
            CloseAndReturn();
        }

        protected override void InitData() {
            // The view's Data is expected to be an RyEventData whose own Data payload is the list
            // of online friends.
            var data = this.Data as RyEventData;
            this.OnlineUserList = data.Data as List<DtoUserExtend>;
            this.userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
        }

        protected override void InitExternalUiElement() {
        }

        protected override void InitFixdeElement() {
            button_creat_room = GetElement<RyUEButton>("button_creat_room");
            button_return = GetElement<RyUEButton>("button_return");
            button_room_list = GetElement<RyUEButton>("button_room_list");
            button_quick_mate = GetElement<RyUEButton>("button_quick_mate");
            rygrid_friend_list = GetElement<Rygrid>("rygrid_friend_list");
            rygrid_room_list = GetElement<Rygrid>("rygrid_room_list");
            label_no_friend_online = GetElement<UILabel>("label_no_friend_online");
            widget_on_matching = GetElement<UIWidget>("widget_on_matching");
        }

        protected override void InitDynamicElement() {
        }

        protected override void RegisterFixedEvent() {
            button_return.OnClicked = OnClickReturn;
            button_creat_room.OnClicked = OnClickCreatRoom;
            button_room_list.OnClicked = OnClickRoomList;
            button_quick_mate.OnClicked = OnClickQuickMate;
            // Every watch added here has a matching ExRemoveEvent in CloseClean; a watch added in
            // one place without the other would stay registered after the view closes.
            this.ExWatchEvent(EventCode.Data_SocketFightRoomQueryComplete, this.OnFightRoomQueryComplete);
            this.ExWatchEvent(EventCode.Data_SocketFightRoomChanged, this.OnFightRoomReDraw);
            this.ExWatchEvent(EventCode.Data_SocketFightRoomEnterSuccess, this.OnSocketFightRoomEnterSuccess);
            this.ExWatchEvent(EventCode.Data_SocketFightRoomRecycled, this.OnRoomRecycled);
        }

        protected override void RegisterDynamicEvent() {
        }

        protected override void RegisterExternalEvent() {
        }


        /// <summary>
        /// 设置网格
        /// </summary>
        protected override void DrawFixedView() {
            InitAllIl8n();
            GetFriendsHeadImg();
        }

        private void InitAllIl8n() {
            label_no_room = SetRyLabelForIl8n("label_no_room", "没有对战房间");
        }

        private void GetFriendsHeadImg() {
            if (OnlineUserList == null || OnlineUserList.Count == 0) {
                label_no_friend_online.gameObject.SetActive(true);
            }
            else {
                label_no_friend_online.gameObject.SetActive(false);
                // Only friends with an empty HeadImage get a custom-head request, keyed by user id
                // and the PNG head MD5.
                var head_request_list = OnlineUserList.FindAll(use => use.HeadImage.IsNullOrEmpty()).Select(thrid =>
                    new RyCustomHeadManager.Request_CustomHeadInfo(thrid.Id, thrid.PngHeadMd5)).ToList();
                // Runs when the head manager completes: each online user is paired with the
                // response having the same UserId, or with no texture. With users 1, 2 and 3 and a
                // response only for 2, the grid gets three items and only user 2 has a Head.
                Action<List<RyCustomHeadManager.Response_CustomHeadInfo>> complete = List => {
                    OnlineUserExtendHeadList = OnlineUserList.Select(user => {
                        var head_response = List.Find(item => item.UserId == user.Id);
                        return head_response == null
                            ? new UserExtendAndHead(user)
                            : new UserExtendAndHead(user, head_response.CustomHead);
                    }).ToList();
                    SetFriendGrid();
                };
                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(head_request_list, complete);
            }
        }

        private void OnClickFriendItem(GridItemBase itemBase) {
        }

        /// <summary>
        /// 设置动态实体数据
        /// </summary>
        protected override void DrawDynamicView() {
        }

        protected override void CloseCompleted() {
        }

        protected override void CloseClean() {
            this.ExRemoveEvent(EventCode.Data_SocketFightRoomQueryComplete, this.OnFightRoomQueryComplete);
            this.ExRemoveEvent(EventCode.Data_SocketFightRoomChanged, this.OnFightRoomReDraw);
            this.ExRemoveEvent(EventCode.Data_SocketFightRoomEnterSuccess, this.OnSocketFightRoomEnterSuccess);
            this.ExRemoveEvent(EventCode.Data_SocketFightRoomRecycled, this.OnRoomRecycled);
        }

        private void SetFriendGrid() {
            // Rebuilds the grid from the paired list; the loop below then adds the friend-cell
            // behaviour only to children that lack it, so a reused child keeps its component and
            // is initialised once.
            rygrid_friend_list.SetTemplate(this.OnlineUserExtendHeadList, "button_friend_cell", "button_friend_cell");
            var childCount = rygrid_friend_list.transform.childCount;
            for (int i = 0; i < childCount; i++) {
                var child = rygrid_friend_list.GetChild(i);
                var CC = child.GetComponent<SocketFightFriendCell>();
                if (CC == null) {
                    CC = child.gameObject.AddComponent<SocketFightFriendCell>();
                    CC.Init(ViewRoot.name);
                }
            }
            rygrid_friend_list.OnItemClick = this.OnClickFriendItem;
        }

        private void OnClickCreatRoom() {
            // Create-room request carries no body: module RuntimeFightPrepare, logic code
            // CreateRoom.
            var socketModel = new SocketModel(((RyByteEnum)McModuleCode.RuntimeFightPrepare).Value, 0, ((RyUshortEnum)McLogicCode.RuntimeFight_CreateRoom).Value);
            socketModule.Send(socketModel);
        }

        protected override void InitCompleted() {
            base.InitCompleted();
            // The socket module is fetched here, after base initialisation; every send in this
            // class depends on it.
            socketModule = RyAbsFrame.GetRyModule<RyAbsSocketModule>();
        }

        private void OnClickRoomList() {
            // Requests the room list; the reply is handled through the query-complete event in
            // OnFightRoomQueryComplete.
            var socketModel = new SocketModel(((RyByteEnum)McModuleCode.RuntimeFightPrepare).Value, 0, ((RyUshortEnum)McLogicCode.RuntimeFight_FightRoomQuery).Value);
            socketModule.Send(socketModel);
        }
        private void OnFightRoomQueryComplete(RyEventData eventData) {
            // Reads the response from the shared store, keyed by the event code's literal name.
            this.FightRoomQueryResp = this._extraData.GetData<DtoFightRoomQueryResp>(((RyUshortEnum)EventCode.Data_SocketFightRoomQueryComplete).Literals);
            SetRoomGrid(this.FightRoomQueryResp.FightRoomList);
        }
        private void SetRoomGrid(List<DtoFightRoom> roomList) {
            // With no rooms, the label is shown and every existing cell is destroyed. Unity's
            // Destroy is deferred to the end of the frame, so childCount and GetChild stay stable
            // during the loop.
            if (roomList == null || roomList.Count == 0) {
                label_no_room.SetActive(true);
                var childCount = rygrid_room_list.transform.childCount;
                for (int i = 0; i < childCount; i++) {
                    var child0 = rygrid_room_list.GetChild(i);
                    GameObject.Destroy(child0.gameObject);
                }
                return;
            }
            label_no_room.SetActive(false);
            rygrid_room_list.SetTemplate(roomList, "button_room_cell", "button_room_cell");
            rygrid_room_list.OnItemClick = this.OnClickRoomItem;
            var childCount2 = rygrid_room_list.transform.childCount;
            for (int i = 0; i < childCount2; i++) {
                var child = rygrid_room_list.transform.GetChild(i);
                var CC = child.GetComponent<FightRoomCell>();
                if (CC == null) {
                    CC = child.gameObject.AddComponent<FightRoomCell>();
                    CC.Init(ViewRoot.name);
                }
            }
        }

        private void OnClickRoomItem(GridItemBase itemBase) {
            DtoFightRoom clickRoom = itemBase.data as DtoFightRoom;
            // Only the room id is serialized as the enter-room body.
            byte[] body = McProtobufSerializer.Serialize(clickRoom.RoomId);
            // The chosen room is saved under SOCKET_CURRENT_SELECT_ROOM before the enter request
            // goes out, so later handlers can read which room was picked.
            this._extraData.SaveData<DtoFightRoom>(ViewFightRoomList.SOCKET_CURRENT_SELECT_ROOM, clickRoom, true);
            SocketModel socketModel = new SocketModel(((RyByteEnum)McModuleCode.RuntimeFightPrepare).Value, 0, ((RyUshortEnum)McLogicCode.RuntimeFight_EnterRoom).Value, 0, body);
            socketModule.Send(socketModel);
        }

        private void OnFightRoomReDraw(RyEventData eventData) {
            var changedRoom = eventData.Data as DtoFightRoom;
            var fightRoomQueryResp = this._extraData.GetData<DtoFightRoomQueryResp>(((RyUshortEnum)EventCode.Data_SocketFightRoomQueryComplete).Literals);
            List<DtoFightRoom> roomList = fightRoomQueryResp.FightRoomList;
            // A pushed change for a room that is not in the cached list is ignored.
            var oldRoom = roomList.Find(room => room.RoomId == changedRoom.RoomId);
            var index = roomList.IndexOf(oldRoom);
            if (index == -1) {
                return;
            }
            // Replaces the room inside the cached list in place, so the stored response reflects
            // the change without a SaveData call.
            roomList[index] = changedRoom;
            // The list index is used as the grid child index; the cell is redrawn only when the
            // grid has a child at that position.
            if (this.rygrid_room_list.transform.childCount > index)
            {
                this.rygrid_room_list.GetChild(index).GetComponent<FightRoomCell>().ReDraw(changedRoom);
            }
        }

        private void OnSocketFightRoomEnterSuccess(RyEventData eventData) {
            var roomList = this._extraData.GetData<DtoFightRoomQueryResp>(((RyUshortEnum)EventCode.Data_SocketFightRoomQueryComplete).Literals).FightRoomList;
            var newRoom = eventData.Data as DtoFightRoom;
            if (roomList == null || roomList.Count == 0) {
                roomList = new List<DtoFightRoom>();
                roomList.Add(newRoom);
            }
            else {
                // Keeps the list ordered by RoomId. With ids [3, 5, 9], a new room 12 is appended
                // and a new room 7 is inserted at index 2, giving [3, 5, 7, 9].
                if (roomList[roomList.Count - 1].RoomId < newRoom.RoomId) {
                    roomList.Add(newRoom);
                }
                else {
                    var index = roomList.FindIndex(room => room.RoomId > newRoom.RoomId);
                    // This branch means no id is larger while the last id is not smaller, so the
                    // last room has the same id as the new one and that entry is replaced.
                    if (index == -1) {
                        roomList[roomList.Count - 1] = newRoom;
                    }
                    else {
                        roomList.Insert(index, newRoom);
                    }
                }
            }
            // A fresh response object is built from the merged list and saved over the cached one
            // before the grid is redrawn.
            var fightRoomQueryResp = new DtoFightRoomQueryResp();
            fightRoomQueryResp.FightRoomList.AddRange(roomList);
            this._extraData.SaveData(((RyUshortEnum)EventCode.Data_SocketFightRoomQueryComplete).Literals, fightRoomQueryResp, false);
            SetRoomGrid(roomList);
        }

        private void OnRoomRecycled(RyEventData eventData) {
            var recyle = eventData.Data as DtoFightRoomRecycle_Push;
            var fightRoomQueryResp = this._extraData.GetData<DtoFightRoomQueryResp>(((RyUshortEnum)EventCode.Data_SocketFightRoomQueryComplete).Literals);
            // A recycle push for an id missing from the cached list throws instead of redrawing.
            var index = fightRoomQueryResp.FightRoomList.FindIndex(room => room.RoomId == recyle.RoomId);
            if (index == -1) {
                throw new Exception("找不到房间辣");
            }
            // The room is removed from the cached list, the response is stored again, and the grid
            // is rebuilt; an emptied list shows the "no room" label.
            fightRoomQueryResp.FightRoomList.RemoveAt(index);
            this._extraData.SaveData(((RyUshortEnum)EventCode.Data_SocketFightRoomQueryComplete).Literals, fightRoomQueryResp, false);
            SetRoomGrid(fightRoomQueryResp.FightRoomList);
        }

        private void OnClickQuickMate() {
            // The match request carries the player's user id and a fixed name string; the matching
            // widget is shown as soon as the request is sent.
            byte[] body = McProtobufSerializer.Serialize(new DtoFightMatch() { UserId = this.userExtend.Id, McName = "mc_triple_triangle" });
            SocketModel socketModel = new SocketModel(((RyByteEnum)McModuleCode.RuntimeFightPrepare).Value, 0, ((RyUshortEnum)McLogicCode.RuntimeFight_RequireMatch).Value, 0, body);
            socketModule.Send(socketModel);
            widget_on_matching.gameObject.SetActive(true);
        }
    }
}

/// <summary>
/// Pairs an online friend with an optional head texture for one friend-grid cell; Head stays null
/// when no custom head came back for that user.
/// </summary>
public class UserExtendAndHead {
    public DtoUserExtend UserExtend;
    public UnityEngine.Texture Head;

    public UserExtendAndHead(DtoUserExtend ue, UnityEngine.Texture head = null) {
        this.UserExtend = ue;
        this.Head = head;
    }
}
