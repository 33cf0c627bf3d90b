/*
 * Shows a fight-room lobby for the room stored in ExtraData under "SOCKET_CURRENT_SELECT_ROOM".
 * The creation status comes from the event data passed when the view opens. When the enter-success
 * event arrives, it requests custom head textures for every user without a built-in head image.
 * When they return, it keeps them in a dictionary, also saved in ExtraData, and draws the host,
 * the fighter grid, the viewer grid and the host's start-button state. Room-changed events and
 * reactivation both lead to a redraw. The buttons send leave, start and ready messages under the
 * RuntimeFightPrepare module.
 */
using Velmelor.View;
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.Event;
using Velmelor.Frame;
using Rycommon.BaseType;
using UnityEngine;
using Velmelor.Enum;
using Implement;
using Velmelor.Extend;
using Implement.View;
using Share_mc.Protocol;
using Velmelor.View.Ngui;
using Velmelor.Manager;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Rycommon;
using Share_mc;
using Velmelor.UIExtendFrame.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;
using Dorvilio.Socket;

public class ViewSocketFightRoom : RyViewBase
{
    #region 单例对象

    /// <summary>
    /// ThreadStatic gives each thread its own slot, so Instance lazily creates a separate view per
    /// thread that first reads it.
    /// </summary>
    [ThreadStatic]
    public static ViewSocketFightRoom m_Instance;

    #endregion

    #region 变量

    #region 组合键
    private RyAbsSocketModule socketModule;
    /// <summary>
    /// 共享数据类，由于无明显分模块缘故，因此
    /// 共享数据并没有独立出来
    /// </summary>
    private ExtraData _extraData;
    #endregion

    #region NGUI定义

    //2016.7.26修改：准备按钮类型，我改为rybutton
    private RyUEButton button_ready;
    private RyUEButton button_return;
    private UIButton uiButton_start;
    private RyUEButton button_start;
    private RyUEButton button_host;
    private UILabel label_host_name;
    private UISprite sprite_host_head;
    private UITexture texture_host_head;
    private RyUEButton button_fighter_cell;
    private Rygrid rygrid_fighter;
    private UILabel label_fighter_name;
    private UISprite sprite_fighter_head;
    private UITexture texture_fighter_head;

    private Rygrid rygrid_viewer;

    private UILabel label_room_title;

    #endregion

    #region 数据变量

    private DtoFightRoom dtoFightRoom;

    /// <summary>
    /// Evaluated once when the instance is constructed; it identifies the local user when comparing
    /// against the room's host and fighters.
    /// </summary>
    private DtoUserExtend userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;

    /// <summary>
    /// Assigned only in the head-response callback in OnEnterFightRoomEnterSuccess; DrawHead
    /// indexes it for any user with an empty HeadImage, so those users can be drawn only after that
    /// callback has run.
    /// </summary>
    private Dictionary<int, Texture2D> ThridHeadDic;

    /// <summary>
    /// 临时变量，因为可能点击确定创建房间时需要显示灰色，所以现在只有成功创建时才取消掉灰色
    /// </summary>
    private RoomCreatStatus CurrentRoomStatus;

    public const string SOCKET_FIGHT_ROOM_THRID_HEAD = "SOCKET_FIGHT_ROOM_THRID_HEAD";
    #endregion

    #endregion


    /// <summary>
    /// ngui。
    /// 1）保持全屏    2）选中就隐藏
    /// </summary>
    public ViewSocketFightRoom()
        : base("view_fight_room", false, RyViewType.Normal, ImplViewId.ViewSocketFightRoom, ViewHasFixedType.Have, false, true) { }

    public static ViewSocketFightRoom Instance
    {
        get
        {
            return m_Instance ?? (m_Instance = new ViewSocketFightRoom());
        }
    }

    protected override void InitData()
    {
        RyEventData eventData = this.Data as RyEventData;


        if (eventData == null || eventData.Data == null)
        {
            CurrentRoomStatus = RoomCreatStatus.None;
        }
        else
        {
            // The payload is unboxed straight to RoomCreatStatus, so it must be that enum (or its
            // underlying integer type) or the cast throws.
            this.CurrentRoomStatus = (RoomCreatStatus)eventData.Data;
        }

        socketModule = RyAbsFrame.GetRyModule<RyAbsSocketModule>();
        _extraData = RyAbsFrame.GetRyData<ExtraData>();
        // The same key is read again in JudgeNeedReDraw and OnEnterFightRoomEnterSuccess; all
        // three must agree for redraw detection to work.
        dtoFightRoom = _extraData.GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM");


    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        label_host_name = GetElement<UILabel>("label_host_name");
        sprite_host_head = GetElement<UISprite>("sprite_host_head");
        texture_host_head = GetElement<UITexture>("texture_host_head");
        rygrid_viewer = GetElement<Rygrid>("rygrid_viewer");
        rygrid_fighter = GetElement<Rygrid>("rygrid_fighter");
        button_host = GetElement<RyUEButton>("button_host");
        button_return = GetElement<RyUEButton>("button_return");
        button_ready = GetElement<RyUEButton>("button_ready");
        button_start = GetElement<RyUEButton>("button_start");
        label_fighter_name = this.GetElement<UILabel>("label_fighter_name");
        sprite_fighter_head = this.GetElement<UISprite>("sprite_fighter_head");
        texture_fighter_head = this.GetElement<UITexture>("texture_fighter_head");
        button_fighter_cell = this.GetElement<RyUEButton>("button_fighter_cell");

        // The underlying UIButton is kept so DrawRoom and OnAllReady can grey out or enable start
        // through isEnabled.
        uiButton_start = McUsing.GetUiButton(button_start);
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        // Each watch here has a matching ExRemoveEvent in CloseClean; any new watch needs its
        // removal added there too.
        this.ExWatchEvent(EventCode.Data_SocketFightRoomEnterSuccess, OnEnterFightRoomEnterSuccess);

        this.ExWatchEvent(EventCode.Data_SocketFightRoomChanged,OnRoomRedraw);
        this.ExWatchEvent(EventCode.Logic_SocketFightRoom_OnAllReady, OnAllReady);

        // Re-activation runs JudgeNeedReDraw, so room changes saved in ExtraData while the view
        // was inactive are picked up.
        AddLifeEventHandle(RyViewLifeEventType.Active, iviewBase => { this.JudgeNeedReDraw(); });

        button_return.OnClicked = OnClickReture;
        button_start.OnClicked = OnClickStat;
        button_ready.OnClicked = OnClickReady;

        this.SetRyLabelForIl8n("label_start", "开始");
        this.SetRyLabelForIl8n("label_ready", "准备");
    }
    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        // A freshly created empty room has no room data to draw yet, so the local user's own
        // profile is shown; otherwise only the start/ready swap is decided here.
        if (this.CurrentRoomStatus == RoomCreatStatus.CreatEmptyFightRoom)
        {
            this.OnCreatEmptyRoom();
        }
        else
        {
            //如果玩家已包括在发起者中，则简体已进入房间，不允许再点进入按钮，设置成准备状态
            if (dtoFightRoom.Right != null && dtoFightRoom.Right.Any(right => right.Id == userExtend.Id))
            {
                button_start.gameObject.SetActive(false);
                button_ready.gameObject.SetActive(true);
            }
        }
    }

    protected override void DrawDynamicView()
    {
    }

    public void CloseThisView()
    {
        this.CloseAndReturn();
    }

    protected override void CloseClean()
    {
        this.ExRemoveEvent(EventCode.Data_SocketFightRoomEnterSuccess, OnEnterFightRoomEnterSuccess);

        this.ExRemoveEvent(EventCode.Data_SocketFightRoomChanged,OnRoomRedraw);
        this.ExRemoveEvent(EventCode.Logic_SocketFightRoom_OnAllReady, OnAllReady);
    }

    #region 绘图
    /// <summary>
    /// Draws from the current user data rather than dtoFightRoom, and leaves start disabled until
    /// DrawRoom or OnAllReady enable it.
    /// </summary>
    private void OnCreatEmptyRoom()
    {
        button_start.gameObject.SetActive(true);
        button_ready.gameObject.SetActive(false);

        DtoUserExtend userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;

        DrawHead(button_host, sprite_host_head, texture_host_head, userExtend, label_host_name);

        label_host_name.text = userExtend.NickName;

        uiButton_start.isEnabled = false;
    }


    /// <summary>
    /// Start is recomputed only when the local user is the host (Left). It is enabled only if there
    /// is at least one fighter and every fighter id is in ReadyedUserIdList. Example: fighters
    /// {5,7} with ready {5} disables it; ready {5,7} enables it. For non-hosts the start button is
    /// left unchanged.
    /// </summary>
    private void DrawRoom()
    {
        DrawHead(button_host, sprite_host_head, texture_host_head, dtoFightRoom.Left, label_host_name);

        SetFighterGrid();
        SetViewerGrid();

        if (userExtend.Id == dtoFightRoom.Left.Id)
        {
            if (dtoFightRoom.Right.Count == 0 || dtoFightRoom.ReadyedUserIdList.Count == 0)
            {
                uiButton_start.isEnabled = false;
            }
            else
            {
                uiButton_start.isEnabled = true;
                // Starts from enabled and lets any unready fighter switch it off; no later fighter
                // switches it back on.
                dtoFightRoom.Right.ForEach(right =>
                {
                    if (!dtoFightRoom.ReadyedUserIdList.Contains(right.Id))
                    {
                        uiButton_start.isEnabled = false;
                    }

                });
            }

        }

    }

    private void SetFighterGrid()
    {

        // With no fighters every existing cell is destroyed; Unity defers Destroy to the end of
        // the frame, so the child count and indices stay valid during the loop.
        if (dtoFightRoom.Right == null || dtoFightRoom.Right.Count == 0)
        {
            int childCount = rygrid_fighter.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                UnityEngine.Object.Destroy(rygrid_fighter.GetChild(i).gameObject);
            }
        }
        else
        {

            // The grid builds one cell per fighter; clicks go to OnClickFighter.
            rygrid_fighter.SetTemplate<DtoUserExtend>(dtoFightRoom.Right, "button_fighter_cell", "button_fighter_cell");

            rygrid_fighter.OnItemClick = OnClickFighter;

            int count = rygrid_fighter.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform childTrans = rygrid_fighter.transform.GetChild(i);
                SocketRoomFighterCell socketFighterCell = childTrans.GetComponent<SocketRoomFighterCell>();
                // The GetComponent check keeps repeated redraws from stacking a second
                // SocketRoomFighterCell on a reused child.
                if (socketFighterCell == null)
                {
                    socketFighterCell = childTrans.gameObject.AddComponent<SocketRoomFighterCell>();
                    socketFighterCell.Init(ViewRoot.name);
                }
            }
        }
    }

    private void SetViewerGrid()
    {

        // Viewer cells get FightSocketFighterCell rather than the fighters' SocketRoomFighterCell,
        // and likewise receive the component only once.
        rygrid_viewer.SetTemplate<DtoUserExtend>(dtoFightRoom.Visitors, "button_viewer_cell", "button_viewer_cell");

        rygrid_viewer.OnItemClick = OnCickViewer;

        int count = rygrid_viewer.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform childTrans = rygrid_viewer.GetChild(i);
            FightSocketFighterCell fightSocketFighterCell = childTrans.GetComponent<FightSocketFighterCell>();
            if (fightSocketFighterCell == null)
            {
                fightSocketFighterCell = childTrans.gameObject.AddComponent<FightSocketFighterCell>();
                fightSocketFighterCell.Init(ViewRoot.name);
            }
        }
    }

    private void OnClickFighter(GridItemBase itemBase)
    {
    }

    private void OnCickViewer(GridItemBase itemBase)
    {
    }

    /// <summary>
    /// 将玩家的头像画在上面，为防止多次写同样的代码
    /// </summary>
    private void DrawHead(RyUEButton ueButton, UISprite sprite, UITexture texture, DtoUserExtend userExtend, UILabel label)
    {
        // A non-empty HeadImage is used as a sprite name. An empty one switches to the texture
        // looked up in ThridHeadDic by user id, and throws with the nickname, id and head md5 if
        // that id is absent. The button's tweenTarget follows whichever object is visible so press
        // effects apply to it.
        UIButton uiButton = McUsing.GetUiButton(ueButton);

        label.text = userExtend.NickName;

        if (RyCommonExtend.IsNullOrEmpty(userExtend.HeadImage))
        {
            if (ThridHeadDic.ContainsKey(userExtend.Id))
            {
                sprite.gameObject.SetActive(false);
                texture.gameObject.SetActive(true);
                texture.mainTexture = ThridHeadDic[userExtend.Id];
                uiButton.tweenTarget = texture.gameObject;
                uiButton.normalSprite = texture.mainTexture.name;
            }
            else
            {
                throw new Exception(string.Format("用户{0}，id为{1}，三方头像md5为：{2}\r\n并没有出现在头像字典中", userExtend.NickName, userExtend.Id, userExtend.PngHeadMd5));
            }
        }
        else
        {
            sprite.gameObject.SetActive(true);
            texture.gameObject.SetActive(false);
            sprite.spriteName = userExtend.HeadImage;
            uiButton.tweenTarget = sprite.gameObject;
            uiButton.normalSprite = sprite.spriteName;
        }

    }
    #endregion

    /// <summary>
    /// 判断页面是否需要重绘，重绘的原则为：应该重绘，但是没有重绘。这个方法是在视图激活状态变化时调用
    /// </summary>
    private void JudgeNeedReDraw()
    {
        // A redraw happens only when Equals reports that the stored room differs from the held
        // copy; the stored copy then replaces it.
        DtoFightRoom dtoTemp = _extraData.GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM");

        if (!(dtoTemp.Equals(dtoFightRoom)))
        {
            this.dtoFightRoom = dtoTemp;
            RyDebuger.Log("检测到数据不同，重绘房间");
            DrawRoom();
        }
    }

    private void OnEnterFightRoomEnterSuccess(RyEventData eventData)
    {
        // Only users with an empty HeadImage go into the request list, fed from the host, fighters
        // and visitors; a null host is skipped in JudgeNeedThridHead. The room is drawn only
        // inside the response callback, which guarantees ThridHeadDic exists before DrawHead reads
        // it.
        dtoFightRoom = _extraData.GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM");

        List<RyCustomHeadManager.Request_CustomHeadInfo> request_list = new List<RyCustomHeadManager.Request_CustomHeadInfo>();

        JudgeNeedThridHead(ref request_list, dtoFightRoom.Left);
        dtoFightRoom.Right.ForEach(right =>
        {
            JudgeNeedThridHead(ref request_list, right);
        });
        dtoFightRoom.Visitors.ForEach(visitor =>
        {
            JudgeNeedThridHead(ref request_list, visitor);
        });

        Action<List<RyCustomHeadManager.Response_CustomHeadInfo>> action = (list) =>
            {
                // ToDictionary throws if the response contains the same UserId twice.
                ThridHeadDic = list.ToDictionary(item => item.UserId, temp => temp.CustomHead);

                this._extraData.SaveData<Dictionary<int, Texture2D>>(SOCKET_FIGHT_ROOM_THRID_HEAD, ThridHeadDic, false);
                this.DrawRoom();
            };

        RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(request_list, action);
    }

    private void JudgeNeedThridHead(ref List<RyCustomHeadManager.Request_CustomHeadInfo> list, DtoUserExtend userExtend)
    {
        if (userExtend == null)
        {
            return;
        }
        if (RyCommonExtend.IsNullOrEmpty(userExtend.HeadImage))
        {
            // Passes the user's id and head md5 to McUsing.AddNoRepeat for the custom-head
            // request.
            McUsing.AddNoRepeat(list, userExtend.Id, userExtend.PngHeadMd5);
        }
    }

    #region 按钮事件
    private void OnClickReture()
    {
        // The payload is just the serialized room id.
        int roomId = dtoFightRoom.RoomId;

        byte[] data = McProtobufSerializer.Serialize(roomId);

        SocketModel socketModel = new SocketModel(McModuleCode.RuntimeFightPrepare.Value, 0, McLogicCode.RuntimeFight_LeaveRoom.Value, 0, data);


        socketModule.Send(socketModel);

        // Only a non-host closes right after sending; the host's view stays open.
        if (dtoFightRoom.Left.Id != userExtend.Id)
        {
            this.CloseAndReturn();
        }
    }

    private void OnRoomRedraw(RyEventData eventData)
    {
        // An `as` cast, so a payload of another type sets the room to null before drawing.
        this.dtoFightRoom = eventData.Data as DtoFightRoom;

        this.DrawRoom();
    }

    /// <summary>
    /// Sends two messages in order with the same RoomId: the host start command, then the initial
    /// path list that McRotateManager builds for "mc_triple_triangle".
    /// </summary>
    private void OnClickStat()
    {
        { //向服务器发送开始命令

            DtoHostSelectStart dtoHostStart = new DtoHostSelectStart();
            dtoHostStart.RoomId = dtoFightRoom.RoomId;

            byte[] data = McProtobufSerializer.Serialize(dtoHostStart);

            SocketModel socketModel = new SocketModel(McModuleCode.RuntimeFightPrepare.Value, 0, McLogicCode.RuntimeFight_StartFightByHost.Value, 0, data);

            socketModule.Send(socketModel);
        }

        { //提交随机路线

            DtoSubmitMcInitRandom dtoInitPath = new DtoSubmitMcInitRandom();

            dtoInitPath.PathList.AddRange(RyAbsFrame.GetRyManager<McRotateManager>().GetHostInitList("mc_triple_triangle"));

            dtoInitPath.RoomId = dtoFightRoom.RoomId;

            byte[] data = McProtobufSerializer.Serialize(dtoInitPath);

            SocketModel socketModel = new SocketModel(McModuleCode.RuntimeFightPrepare.Value, 0, McLogicCode.RuntimeFight_SubmitInitPath.Value, 0, data);


            socketModule.Send(socketModel);
        }
    }

    private void OnClickReady()
    {
        //向服务器发送准备
        DtoToFightRoom dtoToRoom = new DtoToFightRoom() { RoomId = dtoFightRoom.RoomId };


        // The payload is a DtoToFightRoom that carries only the room id; the button states are not
        // changed here.
        byte[] data = McProtobufSerializer.Serialize(dtoToRoom);

        SocketModel socketModel = new SocketModel(McModuleCode.RuntimeFightPrepare.Value, 0, McLogicCode.RuntimeFight_InPrepareReady.Value, 0, data);

        socketModule.Send(socketModel);

        RyDebuger.Log("已经准备");
    }

    private void OnAllReady(RyEventData eventData)
    {
        // Enables start without DrawRoom's ready check; the next DrawRoom recomputes it for the
        // host.
        uiButton_start.isEnabled = true;
    }
    #endregion
}
