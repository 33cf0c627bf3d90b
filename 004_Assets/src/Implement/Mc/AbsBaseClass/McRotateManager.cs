/*
 * Drives the currently loaded puzzle as a per-thread singleton that the frame registers and wires
 * to load, pick, drag, start, pause, finish, help and socket-fight events. When a load completes,
 * it indexes the puzzle's child objects, chooses the rotation and view implementations from the
 * puzzle name, and runs one setup branch picked by the load type: saved load, normal level, socket
 * fight, formula recording or viewing, item show, or endless. Input is checked against shared
 * flags (isStart, IsAllPause, isPausePlay, IsHelping, isHelp, isFinish, isRotating) before it
 * reaches irRotateCorner, and RequestCheckMcFinish runs whichever LevelJudge that setup chose.
 * McRotateDictionary holds the accumulated angle of each rotatable part, and several path lists
 * hold init, play, solve, random and help moves. In socket fights the manager applies the received
 * scramble and sends readiness, each local move and completion through the socket module.
 */
using Rycommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Implement.Data.McAllPartsData;
using Implement.Manager;
using Rycommon.Debug;
using Rycommon.Event;
using Rycommon.Utility;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;
using Share_mc;
using Rycommon.BaseType.InheritEnum;
using Dorvilio.Socket;
using Share_mc.Protocol;

namespace Implement.Mc.AbsBaseClass
{
    /// <summary>
    /// Almost every public member assumes that OnMCLoadCompleted or InitDataForItemShow has already
    /// filled McRoot, Core and the two interface fields. OnSceneClose, OnReturnInit and
    /// CleanAllInterface set those interfaces back to null, so another load has to run before they
    /// are used again.
    /// </summary>
    public class McRotateManager : RyAbsManager
    {
        #region 成员
        /// <summary>
        /// 联机对战链接地存储
        /// </summary>
        public const string SOCKET_INIT_PATH = "SOCKET_INIT_PATH";
        /// <summary>
        /// Set by InitByMcName only for the puzzle names whose case assigns it. For any other name
        /// it keeps whatever the previous puzzle left in it.
        /// </summary>
        public IMcSocketFight iMcSocketFight;
        /// <summary>
        /// The fight room read from ExtraData under "SOCKET_CURRENT_SELECT_ROOM". Every outgoing
        /// fight message takes its RoomId from here, so OnSockFightInit or OnSocketPlayStart must
        /// have run before any message is sent.
        /// </summary>
        private DtoFightRoom CurrentSocketFightRoom;
        /// <summary>
        /// Resolved once in the constructor and reused for every ready, state-update and completion
        /// message.
        /// </summary>
        private readonly RyAbsSocketModule socketModel;
        private DtoUserExtend userExtend;
        private GameObject CLoneMcParent;
        /// <summary>
        /// One calculator per fighter, keyed by user id. TempCreatOtherMC adds keys counting up
        /// from 998, and Dictionary.Add throws if an id is added twice.
        /// </summary>
        public Dictionary<int, IStaticCalculate> SocketFighterDic;
        /// <summary>
        /// Maps each IStaticCalculate's McName to its concrete type. CreatOtherMc, TempCreatOtherMC
        /// and CreatMineCalculate look it up by puzzle or GameObject name, so those names must
        /// match a registered McName exactly.
        /// </summary>
        private Dictionary<string, Type> CreatDic;
        /// <summary>
        /// With ThreadStatic, each thread that reads Instance builds and keeps its own manager. The
        /// frame registration in SetToFrame only covers the thread that calls it.
        /// </summary>
        [ThreadStatic]
        private static McRotateManager _instance;
        public int CustomRotateSpeed;
        public bool isMcUDL;
        private string CurrentCenterName;
        private Action LevelRandomAndInit;
        public int costTime;
        private GameObject CurrentRotate;
        private GameObject CurrentCenter;
        /// <summary>
        /// Filled by SaveFightInitList and replayed by Fight_InitMC, so SaveFightInitList has to be
        /// called first.
        /// </summary>
        private List<DtoPathOfMc> PathOfFight_list;
        public IRotateCorner irRotateCorner;
        public IMcFreeView iMcFreeView;
        public DateTime timeNow;
        public List<DtoPathOfMc> InitPath_list;
        public List<DtoPathOfMc> PathOfPlay_list;
        public List<DtoPathOfMc> PathOfSolve_list;
        public List<DtoPathOfMc> PathOfRandom_list;
        public List<DtoPathOfMc> PathOfHelp_list;
        /// <summary>
        /// Cleared only when CleanAllData is called with true, or by ClearActuallyInitPath. The
        /// ordinary resets leave it untouched.
        /// </summary>
        public List<DtoPathOfMc> ActuallyInitPathList;
        /// <summary>
        /// Corner name to CornerDetail, where Rotation is the running total added by
        /// AddRotationByName and zeroed by CleanAllCorner. It is replaced wholesale each time
        /// irRotateCorner.InitRotatePartList runs.
        /// </summary>
        public Dictionary<string, CornerDetail> McRotateDictionary;
        /// <summary>
        /// Chooses the setup branch in InitData and whether a LevelJudge is installed. It is set
        /// from the load event or from SetMcLoadType.
        /// </summary>
        private McLoadType CurrentMcLoadType;
        /// <summary>
        /// Snapshots of isFinish and isHelp taken by ResetNewMc, which BackToOriangle puts back
        /// after a formula preview.
        /// </summary>
        private bool originIsFinish;
        private bool originIsHelp;
        /// <summary>
        /// True only while the socket-fight playing view has a root object that is active in the
        /// hierarchy.
        /// </summary>
        public bool isOnSocketFight { get { return ViewSocketFightMcPlaying.Instance.ViewRoot != null && ViewSocketFightMcPlaying.Instance.ViewRoot.activeInHierarchy; } }
        /// <summary>
        /// Fight counterpart of a classic level's opening scramble. It runs from InitData after
        /// InitRotatePartList, so every corner name in the received path is already in
        /// McRotateDictionary when the angles are added.
        /// </summary>
        private void OnSockFightInit()
        {
            // The move list stored under SOCKET_INIT_PATH. It is kept by reference, so
            // InitPath_list and SockFightInitList end up pointing to the same list.
            var path = RyAbsFrame.GetRyData<ExtraData>().GetData<List<DtoPathOfMc>>(SOCKET_INIT_PATH);      //这是根据接受到的PATH计算出来的序列，
            InitPath_list = path;
            // Each received move is added to its corner's running angle and passed to the corner's
            // remember check. These are only recorded here; the visible replay happens in
            // ExcuteSocketFightInit.
            path.ForEach(p => { AddRotationByName(p); irRotateCorner.CheckIfOtherRember(p); });   // 打乱计入转动记录，同经典关卡的初始打乱
            CurrentSocketFightRoom = RyAbsFrame.GetRyData<ExtraData>().GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM");
            userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
            // The left seat decides the role: a local id equal to Left.Id takes the host branch,
            // and one found among the Right entries takes the other branch. If the local id is in
            // neither, neither branch runs, but the init replay below still does.
            if (CurrentSocketFightRoom.Left.Id == userExtend.Id)         //主控方和客户端进行不同的创建管理
            {
                CreatOtherMcByHost();
            }
            else if (CurrentSocketFightRoom.Right.Any(right => right.Id == userExtend.Id))
            {
                CreatOtherMcByRIght();
            }
            iMcSocketFight.SockFightInitList = path;
            // The replay runs with OnSocketFightMcInitPathFinish as its callback, so the ready
            // message is sent only once the callback fires.
            iMcSocketFight.ExcuteSocketFightInit(OnSocketFightMcInitPathFinish);
        }
        /// <summary>
        /// Tells the server that this client has finished the scramble replay, sending just the
        /// room id under the RuntimeFight_FightReadyed logic code.
        /// </summary>
        private void OnSocketFightMcInitPathFinish()
        {
            
            var sockMc_fightReadyed = new DtoFightReadyde() {RoomId = CurrentSocketFightRoom.RoomId};
            var data = McProtobufSerializer.Serialize(sockMc_fightReadyed);
            var socketModel = new SocketModel(McModuleCode.RuntimeFightPrepare.Value, 0, McLogicCode.RuntimeFight_FightReadyed.Value, 0, data);
            this.socketModel.Send(socketModel);
            RyDebuger.LogError("发送准备完成");
        }

        private void CreatOtherMcByHost()
        {
        }
        /// <summary>
        /// 在主控方没有创建新魔方的对战信息
        /// </summary>
        private void CreatOtherMcByRIght()
        {
            // Gathers the other participants: the left user followed by every right-side user
            // whose id differs from the local user's id.
            var myExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
            List<DtoUserExtend> userlist = new List<DtoUserExtend>();
            userlist.Add(CurrentSocketFightRoom.Left);
            userlist.AddRange(CurrentSocketFightRoom.Right.Where(right =>
            {
                return right.Id != myExtend.Id;
            }));
        }

        /// <summary>
        /// Drag events carry the DtoPathOfMc of the move just made, and that move is forwarded to
        /// the server as this player's state update.
        /// </summary>
        private void OnSocketFightDrag(RyEventData eventData)
        {
            var dto = eventData.Data as DtoPathOfMc;
            this.OnMyStateUpdate(dto);
        }

        /// <summary>
        /// Sends the finishing time with the room and user ids. userExtend is set only by
        /// OnSockFightInit or OnMyStateUpdate, so one of them must have run first.
        /// </summary>
        public void OnSocketFightMcFinish(int finishTime)
        {
            var DtoCompleteMc = new DtoCompleteMc()
            {
                CostTime = finishTime,
                RoomId = CurrentSocketFightRoom.RoomId,
                UserId = userExtend.Id
            };
            var data = McProtobufSerializer.Serialize(DtoCompleteMc);
            var condSocketModel = new SocketModel(McModuleCode.RuntimeFightPrepare.Value, 0,
                McLogicCode.RuntimeFight_CompleteMc.Value, 0, data);
            socketModel.Send(condSocketModel);
        }

        /// <summary>
        /// 接收到其他玩家信息更新的反馈处理
        /// </summary>
        /// <param name="stateUpdate"></param>
        public void OnOtherStateUpdate(DtoStateUpdate stateUpdate)
        {
            RyDebuger.Log(string.Format("玩家{0}对魔方进行了{1}转动{2}度的操作", stateUpdate.UserId, stateUpdate.Path.CornerName, stateUpdate.Path.Rotation));
        }

        /// <summary>
        /// Each local move is sent as a DtoStateUpdate under the RuntimeFight_StateUpdate logic
        /// code.
        /// </summary>
        private void OnMyStateUpdate(DtoPathOfMc pathOfMc)
        {
            // Loads the user record lazily, in case a move is sent before OnSockFightInit has set
            // it.
            if (userExtend == null)
            {
                userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
            }
            var data =
                    McProtobufSerializer.Serialize(new Com.Dorvilio.Model.McProtobufMessage.DtoStateUpdate()
                    {
                        Path = pathOfMc,
                        UserId = userExtend.Id,
                        RoomId = CurrentSocketFightRoom.RoomId
                    });
            var weSocketModel = new SocketModel(McModuleCode.RuntimeFightPrepare.Value, 0,
                McLogicCode.RuntimeFight_StateUpdate.Value, 0, data);
            socketModel.Send(weSocketModel);
        }

        /// <summary>
        /// The host builds the fight scramble by first binding the puzzle's interfaces from its
        /// name and then asking that puzzle's socket-fight implementation for a random list. This
        /// relies on the name being one whose InitByMcName case assigns iMcSocketFight.
        /// </summary>
        public List<DtoPathOfMc> GetHostInitList(string mcName)
        {
            InitByMcName(mcName);
            var fightList = iMcSocketFight.InitSocketFightRandom();
            return fightList;
        }

        /// <summary>
        /// Builds CreatDic from every IStaticCalculate type in the executing assembly. Each type is
        /// instantiated once just to read its McName. Two types reporting the same McName make
        /// Dictionary.Add throw.
        /// </summary>
        private void GetAllIStaticCalculate()
        {
            var dictionary = RyReflection.GetTypeDictionary<IStaticCalculate>(Assembly.GetExecutingAssembly());
            foreach (var typeName in dictionary)
            {
                var creatTempInstance = Activator.CreateInstance(typeName.Value);
                var stacCal = creatTempInstance as IStaticCalculate;
                CreatDic.Add(stacCal.McName, typeName.Value);
            }
        }

        private void CreatOtherMc(string mcName, List<int> userIdList)
        {
            // The parent object is created on first use and reused by later calls until ClearAllMc
            // destroys it.
            if (CLoneMcParent == null)
            {
                CLoneMcParent = new GameObject("CLoneMcParent");
            }
            Type type = CreatDic[mcName];
            var index = 0;
            userIdList.ForEach(userID =>
            {
                var creatTempInstance = Activator.CreateInstance(type);
                var stacCal = creatTempInstance as IStaticCalculate;
                // Each clone of McRoot is placed far along the x axis so that it stays out of view
                // of the main puzzle. For example, index 0 goes to x = 1000 and index 1 to x =
                // 2000.
                var go = GameObject.Instantiate(McRoot, new Vector3((index + 1) * 1000, 0, 0), McRoot.transform.rotation);
                go.name = McRoot.name;
                go.transform.parent = CLoneMcParent.transform;
                stacCal.Init(go, userID);
                // Keyed by user id, so an id listed twice throws on the second Add.
                SocketFighterDic.Add(userID, stacCal);
                index++;
            });

        }

        /// <summary>
        /// Registers a calculator for an object that has no user id. The key is the first free
        /// integer counting up from 998, and both the key and the calculator are returned.
        /// </summary>
        public KeyValuePair<int, IStaticCalculate> TempCreatOtherMC(GameObject go)
        {
            Type type = CreatDic[go.name];
            var creatTempInstance = Activator.CreateInstance(type);
            var stacCal = creatTempInstance as IStaticCalculate;
            // For example, if 998 and 999 are taken and 1000 is free, the loop stops at 1000.
            int index = 998;
            while (SocketFighterDic.ContainsKey(index))
            {
                index++;
            }
            stacCal.Init(go, index);
            SocketFighterDic.Add(index, stacCal);
            return new KeyValuePair<int, IStaticCalculate>(index, stacCal);
        }

        /// <summary>
        /// Returns the calculator already stored under the local user's id, or creates one from
        /// go's name, stores it and initialises it. Repeated calls give back the same instance, and
        /// go is ignored after the first call.
        /// </summary>
        public IStaticCalculate CreatMineCalculate(GameObject go)
        {
            var id = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Id;
            if (SocketFighterDic.ContainsKey(id) == false)
            {
                Type type = CreatDic[go.name];
                var creatTempInstance = Activator.CreateInstance(type);
                var stacCal = creatTempInstance as IStaticCalculate;
                SocketFighterDic.Add(id, stacCal);
                stacCal.Init(go, id);
                return stacCal;
            }
            return SocketFighterDic[id];
        }

        /// <summary>
        /// Refreshes the room from ExtraData and sets IsAllowStart, which IsHelpingOrRotating and
        /// IsAllowHelp require.
        /// </summary>
        private void OnSocketPlayStart(RyEventData eventData)
        {
            CurrentSocketFightRoom = RyAbsFrame.GetRyData<ExtraData>().GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM");
            IsAllowStart = true;
        }
        /// <summary>
        /// 清理当前复制的多魔方对战魔方信息
        /// </summary>
        private void ClearAllMc()
        {
            // Destroys each fighter's root, then the shared parent. Nulling the parent makes the
            // next CreatOtherMc build a fresh one.
            foreach (var item in SocketFighterDic.Values)
            {
                GameObject.Destroy(item.Root);
            }
            SocketFighterDic.Clear();
            GameObject.Destroy(CLoneMcParent);
            CLoneMcParent = null;
        }
        #endregion

        #region 设置门户
        /// <summary>
        /// Private, so Instance is the only way to create the manager. The socket module is
        /// resolved here, so the frame must already hold it when Instance is first read.
        /// </summary>
        private McRotateManager()
        {
            socketModel = RyAbsFrame.GetRyModule<RyAbsSocketModule>();
            SocketFighterDic = new Dictionary<int, IStaticCalculate>();
            CreatDic = new Dictionary<string, Type>();
            PathOfFight_list = new List<DtoPathOfMc>();
            InitPath_list = new List<DtoPathOfMc>();
            PathOfPlay_list = new List<DtoPathOfMc>();
            PathOfSolve_list = new List<DtoPathOfMc>();
            PathOfRandom_list = new List<DtoPathOfMc>();
            PathOfHelp_list = new List<DtoPathOfMc>();
            ActuallyInitPathList = new List<DtoPathOfMc>();
            McRotateDictionary = new Dictionary<string, CornerDetail>();
            SinglaGoDic = new Dictionary<string, GameObject>();
        }

        /// <summary>
        /// 静态的实例化
        /// </summary>
        public static McRotateManager Instance
        {
            // Created lazily on first access. Because the field is ThreadStatic, the check and the
            // assignment apply per thread.
            get { return _instance ?? (_instance = new McRotateManager()); }
        }

        /// <summary>
        /// 在进行该VIEW的操作
        /// </summary>
        public static void SetToFrame()
        {
            // Init and registration run only the first time. Later calls only log that the manager
            // is already set.
            if (!RyAbsFrame.IsSetManager<McRotateManager>())
            {
                var iVie = Instance;
                iVie.Init();
                RyAbsFrame.SetRyManager(iVie);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 判断是否正在转动的属性
        /// </summary>
        public bool isMcRotating
        {
            // Before any level info has been loaded this reports that a rotation is running, and
            // OnNormalDrag uses that to block drags.
            get
            {
                if (mcLevelDataInfo == null)
                {
                    return true;   //这是为了不干扰主线魔方显示而设计的
                }
                // Puzzles in NewMcList take their rotating state from the update list stored under
                // CurrentRotateID, and return false if there is none. All other puzzles use the
                // isRotating field.
                if (CheckIsNewMc())
                {
                    var updateL = StaticRotateUpdate.Instance.GetUp(CurrentRotateID);
                    return updateL != null && updateL.isRotating;
                }
                return isRotating;
            }
        }
        /// <summary>
        /// 存储每个位置的魔方块的字典，当魔方块转动的时候这个字典实际上暂时没有什么东西
        /// </summary>
        public Dictionary<string, GameObject> positionPartdicDictionary { get; private set; }
        /// <summary>
        /// 存储各面的外观装饰物的字典
        /// </summary>
        public Dictionary<string, GameObject> facePartDictionary { get; private set; }
        /// <summary>
        /// The core's CornerRotateCell, added by InitData or InitDataForItemShow. SetTouchEffect
        /// switches its touch sending on and off.
        /// </summary>
        public CornerRotateCell CoreCell { get; private set; }
        public GameObject Core { get; private set; }
        /// <summary>
        /// 当前魔方的关卡类型
        /// </summary>
        public PassLevelType LevelType
        {
            get
            {
                // Reads mcLevelDataInfo directly, so a load must have set it first.
                return mcLevelDataInfo.LevelType;
            }
        }


        /// <summary>
        /// Starts as an empty list and is replaced whole through the setter.
        /// </summary>
        private List<DtoPathOfMc> _restInitList = new List<DtoPathOfMc>();
        /// <summary>
        /// 剩余没有转动的 InitPath
        /// </summary>
        public List<DtoPathOfMc> RestInitList
        {
            get { return _restInitList; }
            set { _restInitList = value; }
        }

        private bool _IsAllowStart = true;
        public bool IsAllowStart
        {
            get { return _IsAllowStart; }
            // Each assignment is logged before it is stored.
            set
            {
                RyDebuger.LogError(string.Format("设定可以开始【{0}】", value));
                _IsAllowStart = value;
            }
        }

        #endregion
        #region 魔方转动库与MonoRun的按键绑定

        /// <summary>
        /// 初始化其他部件列表
        /// </summary>
        /// <param name="stringPosPart"></param>
        /// <param name="faceOtherPart"></param>
        private void InitOtherPartsList(string stringPosPart, string faceOtherPart)
        {
            // An empty string or the literal "NULL" both mean that the table lists no parts, and
            // an empty dictionary is used instead of calling the corner implementation.
            facePartDictionary = (faceOtherPart.IsNullOrEmpty() || faceOtherPart.Equals("NULL")) ?
                new Dictionary<string, GameObject>() : irRotateCorner.InitFacePartDic(faceOtherPart);
            positionPartdicDictionary = (stringPosPart.IsNullOrEmpty() || stringPosPart.Equals("NULL")) ?
                new Dictionary<string, GameObject>() : irRotateCorner.InitPositionPartDic(stringPosPart);
        }
        /// <summary>
        /// Main setup for a loaded puzzle. Ordering matters: the data is reset first, then the core
        /// cell, then the name-based interfaces, then the rotatable-part dictionary, then the parts
        /// and both inits. Only after that do the branches that replay moves or read materials run.
        /// </summary>
        private void InitData(LD_McAllPartsTable ldMcAllPartsTable, McLevelDataInfo mcLevelDataInfo)
        {
            // CleanAllData(true) also empties ActuallyInitPathList and kills CurrentRotateID's
            // update.
            McRotateDictionary.Clear();
            CleanAllData(true);
            Core = McRoot.transform.FindChild(ldMcAllPartsTable.Core).gameObject;
            CoreCell = Core.AddComponent<CornerRotateCell>();
            CoreCell.StartSendTouchUpAndDown();
            InitByMcName(ldMcAllPartsTable.McName);
            McRotateDictionary = irRotateCorner.InitRotatePartList(ldMcAllPartsTable.DragRotatePart);
            InitOtherPartsList(ldMcAllPartsTable.PositionPart, ldMcAllPartsTable.OtherFacePart);  //显示的部件不同
            irRotateCorner.Init();
            iMcFreeView.Init();
            // The materials are captured before any level or skin repainting, so
            // BackOriangleMaterials can later restore this state.
            SaveOriangleMaterials();

            // Only the Normal load type sets a level index on the view. The other load types leave
            // the view's level unchanged.
            int cheakLevelindex = 0;
            if (CurrentMcLoadType == McLoadType.Normal)
            {
                switch (mcLevelDataInfo.LevelType)
                {
                    case PassLevelType.Classisc:
                        //是经典关卡 这里只用到index就可以了
                        cheakLevelindex = mcLevelDataInfo.LevelIndex;
                        break;
                    case PassLevelType.Fight:
                        //是贪塞卡 这里会对对战的赞助开始转换以及非赞助的第一步给放出来
                        cheakLevelindex = RyAbsFrame.GetRyManager<FightManager>().IsSponsor ? 0 : -1;
                        break;
                    case PassLevelType.Dare:
                        //是随机 这个阶段只有index  = 0 的情况，没有必要写这么多的东西
                        cheakLevelindex = 0;
                        break;
                }
                iMcFreeView.SetLevel(cheakLevelindex);
            }

            /// 这些关卡的思路就是在这里进行了完全的初始化，然后射士的工作留给哦View啊
            if (mcLevelManager.isLevelLoad)
            {
                // A pending saved load takes precedence over every load type. Only when there is
                // none does CurrentMcLoadType choose the branch.
                iMcFreeView.InitLevelByLoad(mcLevelManager.loadSlotCellData);
            }
            else if (CurrentMcLoadType == McLoadType.Normal)
            {
                RyAbsFrame.GetRyManager<McSkinManager>().OnMcLoadComplete(mcLevelDataInfo, iMcFreeView);
                iMcFreeView.InitLevel();
            }
            else if (CurrentMcLoadType == McLoadType.SocketFight)
            {
                iMcFreeView.Init();
                OnSockFightInit();
            }
            else if (CurrentMcLoadType == McLoadType.FormulaTranscribe)
            {
                RyDebuger.LogError("进入自制公式制作");
                iMcFreeView.Init();
                iMcFreeView.GetAllCornerMaterials();
                RyAbsFrame.GetRyManager<McFormulaTranscribeManager>().InitByMc(McRoot);
            }
            else if (CurrentMcLoadType == McLoadType.CustomFormulaWatcher)
            {
                RyDebuger.LogError("进入自制公式观看");
                iMcFreeView.Init();
                RyAbsFrame.GetRyManager<McCustomFormulaManager>().InitByFormula(McRoot, false);
            }
            else if (CurrentMcLoadType == McLoadType.ReInitInterfaceCuzItemShow)
            {
                RyAbsFrame.GetRyManager<McSkinManager>().OnMcLoadComplete(mcLevelDataInfo, iMcFreeView);
                // Item show restores the moves stored under "ItemShowFromScenePlay_Path" and marks
                // the level for full reinitialisation, so a later Restart takes its needToReInit
                // branch.
                var path = RyAbsFrame.GetRyData<ExtraData>().GetData<List<DtoPathOfMc>>("ItemShowFromScenePlay_Path");
                RyAbsFrame.GetRyData<ExtraData>().SaveData("IsCurrentMcReStartNeedToInItLevel", true, true);
                path.ForEach(RotateAndRember);
                IsAllowStart = true;
            }
            else if (CurrentMcLoadType == McLoadType.EndLess)
            {
                // Endless mode hands the view, the rotation implementation and the puzzle name to
                // McEndLessManager in a packet.
                var packet = new PacketTData();
                packet.AddData("iMcFreeView", iMcFreeView);
                packet.AddData("iMcRotateCorner", irRotateCorner);
                packet.AddData("McName", McName);
                RyAbsFrame.GetRyManager<McEndLessManager>().Start(packet);
            }

            // A finish judge is installed only for Normal and SocketFight loads. Every other load
            // type clears LevelJudge, so RequestCheckMcFinish does nothing for them.
            if (CurrentMcLoadType == McLoadType.Normal || CurrentMcLoadType == McLoadType.SocketFight)          //在新魔方上不进行任何这样的操作，这里要注明注意
            {
                //通关判定的强弱
                var isStrictJudge = RyAbsFrame.GetRyManager<McSkinManager>().isCurrentSkinStrictJudge;
                // Classic levels below the puzzle's highest level index always use the lenient
                // judge, whatever the skin says. For example, with a maximum index of 10, level 3
                // is lenient while level 10 follows the skin setting.
                if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
                {
                    var maxIndex = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcLevelDataInfo.McAssetName);
                    if (mcLevelDataInfo.LevelIndex < maxIndex)
                    {
                        isStrictJudge = false;
                    }
                }
                if (isStrictJudge)
                {
                    iMcFreeView.UseStrictMcFinishJudge();
                }
                LevelJudge = iMcFreeView.JudgeLevelFinish;
            }
            else
            {
                LevelJudge = null;
            }
        }

        /// <summary>
        /// 用对战传阅娶到的MC魔方名字，进行特殊的初始化
        /// </summary>
        /// <param name="mcName"></param>
        private void InitByMcName(string mcName)
        {
            // McName is set even when the name is unknown. In that case the default case only
            // logs, and irRotateCorner and iMcFreeView keep their previous values.
            McName = mcName;
            switch (mcName)
            {
                case "mc_double_triangle":
                    irRotateCorner = McDoubleTriangleCorner.Instance;
                    iMcFreeView = FreeView_DoubleTriangle.Instance;
                    iMcSocketFight = FreeView_DoubleTriangle.Instance;
                    break;
                case "mc_triple_triangle":
                    irRotateCorner = McTripleTriangleCorner.Instance;
                    iMcFreeView = FreeView_TripleTriangle.Instance;
                    iMcSocketFight = FreeView_TripleTriangle.Instance;
                    break;
                case "mc_triple_cube":
                    irRotateCorner = global::Mc.AbsBaseClass.McTripleCubeCorner.Instance;
                    iMcFreeView = FreeView_TripleCube.Instance;
                    iMcSocketFight = FreeView_TripleCube.Instance;
                    break;
                case "mc_double_cube":
                    irRotateCorner = McDoubleCubeCorner.Instance;
                    iMcFreeView = FreeView_DoubleCube.Instance;
                    iMcSocketFight = FreeView_DoubleCube.Instance;
                    break;
                case "mc_pyraminx_diamond":
                    irRotateCorner = McPyraminxDiamondCorner.Instance;
                    iMcFreeView = FreeView_PyraminxDiamond.Instance;
                    iMcSocketFight = FreeView_PyraminxDiamond.Instance;
                    break;
                case "mc_4x4_cube":
                    irRotateCorner = Mc4x4CubeCorner.Instance;
                    iMcFreeView = FreeView_4x4Cube.Instance;
                    iMcSocketFight = FreeView_4x4Cube.Instance;
                    break;
                case "mc_5x5_cube":
                    irRotateCorner = Mc5x5CubeCorner.Instance;
                    iMcFreeView = FreeView_5x5Cube.Instance;
                    iMcSocketFight = FreeView_5x5Cube.Instance;
                    break;
                case "mc_skewb_cube":
                    irRotateCorner = McSkewbCubeCorner.Instance;
                    iMcFreeView = FreeView_SkewbCube.Instance;
                    iMcSocketFight = FreeView_SkewbCube.Instance;
                    break;
                case "mc_4x4_triangle":
                    irRotateCorner = Mc4x4TriangleCorner.Instance;
                    iMcFreeView = FreeView_4x4Triangle.Instance;
                    iMcSocketFight = FreeView_4x4Triangle.Instance;
                    break;
                case "mc_5x5_triangle":
                    irRotateCorner = Mc5x5TriangleCorner.Instance;
                    iMcFreeView = FreeView_5x5Triangle.Instance;
                    iMcSocketFight = FreeView_5x5Triangle.Instance;
                    break;
                // From this case on, the puzzles leave iMcSocketFight untouched, so
                // GetHostInitList and OnSockFightInit should not be used with them.
                case "mc_pocket_cube":
                    irRotateCorner = McPocketCubeCorner.Instance;
                    iMcFreeView = FreeView_PocketCube.Instance;
                    break;
                case "mc_megaminx":
                    irRotateCorner = McMegaminxCorner.Instance;
                    iMcFreeView = FreeView_Megaminx.Instance;
                    break;
                case "mc_skewb_diamond":
                    irRotateCorner = McSkewbDiamondCorner.Instance;
                    iMcFreeView = FreeView_SkewbDiamond.Instance;
                    break;
                case "mc_3x3_ghost_cube":
                    irRotateCorner = Mc3x3GhostCubeCorner.Instance;
                    iMcFreeView = FreeView_3x3GhostCube.Instance;
                    break;
                default:
                    RyDebuger.LogError(string.Format("并没有找到 {0} 这个魔方的对应脚本", mcName));
                    break;
            }
            // Every rebinding clears the level's help-used flag.
            RyAbsFrame.GetRyManager<McLevelManager>().SetLevelHelpIsUse(false);
        }
        /// <summary>
        /// 魔方转动完成后的判定
        /// </summary>
        /// <param name="changeButtonCallBack"></param>
        public void RequestMcHelp(Action<bool> changeButtonCallBack = null)
        {
            // If help is already running, the request goes to HelpStart so the existing help
            // session continues instead of starting a new one.
            if (IsHelping || isHelp)
            {
                iMcFreeView.HelpStart(changeButtonCallBack);
                return;
            }
            //判定是否可以执行下面的命令
            if (!isRotating && !IsHelping && !isFinish)
            {
                // Starting help also pauses play and marks the level as help-used.
                IsHelping = true;
                isPausePlay = true;
                isHelp = true;
                iMcFreeView.Help(changeButtonCallBack);
                RyAbsFrame.GetRyManager<McLevelManager>().SetLevelHelpIsUse(true);
            }
        }

        void OnSceneClose()
        {
            // The guard makes repeated closes harmless: after the first close CleanInterface nulls
            // both interfaces, so later calls return at once.
            if (iMcFreeView == null || irRotateCorner == null)
                return;

            // The view's quit handling runs first, then the init lists are emptied. The corner
            // cells are removed before the corner implementation clears its own data, and the
            // interface references are dropped last.
            iMcFreeView.OnQuitPlayScene();
            iMcFreeView.PathOfInit_List.Clear();
            irRotateCorner.InitPathList.Clear();
            InitPath_list.Clear();
            CleanAllData();
	        RemoveAllRotateCornerCell();
            irRotateCorner.CleanAllData();          //！ ！ ！ V10版本增加 
            CleanInterface();
        }

        void RemoveAllRotateCornerCell()
        {
            irRotateCorner.RemoveRotateCell();
        }
        /// <summary>
        /// 清理接口
        /// </summary>
        void CleanInterface()
        {
            // Only the two references are dropped. Anything the objects hold is left as it is.
            iMcFreeView = null;
            irRotateCorner = null;
        }

        /// <summary>
        /// 转动完成后的判定
        /// </summary>
        public void RequestCheckMcFinish()
        {
            //是否已经完成
            if (LevelJudge != null)
            {
                // LevelJudge is null for load types without a finish check, and then this call
                // does nothing.
                LevelJudge();
            }
        }

        /// <summary>
        /// 通过名字和旋转轴的名字和旋转的度数来进行转动魔方
        /// </summary>
        /// <param name="cornerName"></param>
        /// <param name="rotation"></param>
        public void RotateAndRember(string cornerName, int rotation)
        {
            // Wraps the name and angle in a DtoPathOfMc and lets the corner implementation rotate
            // and record it. RotateNoRember below rotates without recording.
            irRotateCorner.RotateAndRember(DtoFactory.CreateDtoPathOfMc(cornerName, rotation));
        }

        public void RotateAndRember(DtoPathOfMc dto)
        {
            irRotateCorner.RotateAndRember(dto);
        }

        public void RotateNoRember(string cornerName, int rotation)
        {
            irRotateCorner.RotateNoRember(DtoFactory.CreateDtoPathOfMc(cornerName, rotation));
        }

        /// <summary>
        /// 通过名字添加旋转次序
        /// </summary>
        /// <param name="cornerName"></param>
        /// <param name="rotation"></param>
        public void AddRotationByName(string cornerName, int rotation)
        {
            // An unknown name is only logged and the dictionary is left unchanged.
            if (!McRotateDictionary.ContainsKey(cornerName))
            {
                RyDebuger.LogError(string.Format("字典中找不到名为{0}的块", cornerName));
            }
            else
            {
                // Angles add up without being wrapped: two calls with 90 on the same corner leave
                // its Rotation at 180.
                McRotateDictionary[cornerName].Rotation += rotation;
            }
        }
        /// <summary>
        /// 测试使用的手段
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        int TestGetRotation(string name)
        {
            return McRotateDictionary[name].Rotation;
        }
        /// <summary>
        /// 通过name修改转动路径参数
        /// </summary>
        /// <param name="dtoPathOfMc"></param>
        public void AddRotationByName(DtoPathOfMc dtoPathOfMc)
        {
            // Delegates to the string overload, so the same unknown-name handling applies.
            AddRotationByName(dtoPathOfMc.CornerName, dtoPathOfMc.Rotation);
        }
        /// <summary>
        /// 获取某个转动轴当前的角度
        /// </summary>
        /// <param name="cornerName"></param>
        /// <returns></returns>
        public int GetTheRotationByName(string cornerName)
        {
            // cornerName must be a key of McRotateDictionary, because the lookup below runs even
            // after the missing-name log.
            if (!McRotateDictionary.ContainsKey(cornerName))
            {
                RyDebuger.LogError(string.Format("字典中找不到名为{0}的块", cornerName));
            }
            return McRotateDictionary[cornerName].Rotation;
        }
        /// <summary>
        /// 通过名字获取魔方中心
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public GameObject GetRotateObjectByName(string name)
        {
            // name must be a key of McRotateDictionary, because the lookup below runs even after
            // the missing-name log.
            if (!McRotateDictionary.ContainsKey(name))
            {
                RyDebuger.LogError(string.Format("字典中找不到名为{0}的块", name));
            }
            return McRotateDictionary[name].Corner;
        }
        /// <summary>
        /// 通过名字获取转动库对应的物体 
        /// 其实是在位置列表中重复出现的面
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public GameObject GetOtherObjectByName(string name)
        {
            // Looks only in the position-part dictionary and returns null with a log when the name
            // is not there.
            if (positionPartdicDictionary.ContainsKey(name))
            {
                return positionPartdicDictionary[name];
            }
            RyDebuger.LogError(string.Format("找不到位置块{0}", name));
            return null;
        }


        public GameObject GetObjectByName(string name)
        {
            // Rotatable corners are checked before position parts, so a name present in both
            // resolves to the corner object.
            if (McRotateDictionary.ContainsKey(name))
            {
                return McRotateDictionary[name].Corner;
            }
            if (positionPartdicDictionary.ContainsKey(name))
            {
                return positionPartdicDictionary[name];
            }
            RyDebuger.LogError(string.Format("找不到位置块{0}", name));
            return null;
        }

        /// <summary>
        /// 清理转动到的角度信息
        /// </summary>
        public void CleanAllCorner()
        {
            // Only the angle totals are reset. The corner objects stay as they are.
            foreach (var corner_rotateSign in McRotateDictionary.Values)
            {
                corner_rotateSign.Rotation = 0;
            }
        }
        /// <summary>
        /// 设置初始化路径
        /// </summary>
        /// <param name="dtoPathOfMcs"></param>
        public void SetInitPath(List<DtoPathOfMc> dtoPathOfMcs)
        {
            // Both fields are given the same list instance, so clearing either one, as
            // ClearInitPath and OnSceneClose do, empties it for both.
            InitPath_list = dtoPathOfMcs;
            irRotateCorner.InitPathList = dtoPathOfMcs;
        }
        public IMcFreeView GetFreeView()
        {
            return iMcFreeView;
        }
        public void Restart()
        {
            // The flag written by the item-show branch of InitData chooses between fully
            // reinitialising the level and the view's own ReStart.
            var needToReInit = RyAbsFrame.GetRyData<ExtraData>().GetData<Boolean>("IsCurrentMcReStartNeedToInItLevel");
            // -1 stands for no rotation being tracked. Any other id has its update killed first,
            // so a move still in progress cannot finish after the reset.
            if (CurrentRotateID != -1)                                 //如果处于转动过程，那么杀死这个id，这个是赚点方法，在安卓机型中会出现延迟转动的情况，在继续执行
            {
                StaticRotateUpdate.Instance.Kill(CurrentRotateID);
            }
            // The saved load slot is dropped, so the next InitData follows the CurrentMcLoadType
            // branches instead of the saved-load branch.
            mcLevelManager.ClearLoadSlot();
            if (needToReInit)
            {
                //需要重新对level进行初始化并重转一遍元魔方
                CleanAllData();
                iMcFreeView.InitLevel();
                LevelJudge = iMcFreeView.JudgeLevelFinish;
            }
            else
            {
                iMcFreeView.ReStart();
            }
            // After a restart play stays paused and not started, and IsAllowStart stays false
            // until something sets it again.
            IsAllPause = true;
            isPausePlay = false;
            IsAllowStart = false;
            isStart = false;
            isFinish = false;
            isHelp = false;
            RyAbsFrame.GetRyManager<McLevelManager>().SetLevelHelpIsUse(false);
        }
        /// <summary>
        /// 这里表示允许魔方转动，或者不能转动，并且你还要考虑别的rotating,实际上这这部却
        /// </summary>
        /// <returns></returns>
        public bool IsAllowRotateView()
        {
            // Help playback and the time before Start both allow free rotation of the view. After
            // Start, either pause flag blocks it.
            if (isHelp)
            {
                return true;
            }
            if (!isStart)
            {
                return true;
            }
            if (IsAllPause)
            {
                return false;
            }
            if (isPausePlay)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 清除运动信息
        /// </summary>
        public void CleanAllData(bool isClearActuallyInitPath = false)
        {
            // Zeroes the angle totals and empties the four move lists. Passing true also clears
            // ActuallyInitPathList.
            CleanAllCorner();
            PathOfHelp_list.Clear();
            PathOfPlay_list.Clear();
            PathOfSolve_list.Clear();
            PathOfRandom_list.Clear();
            if (isClearActuallyInitPath)
            {
                ActuallyInitPathList.Clear();
                RyDebuger.LogError("这里清理了一发路径==============");
            }
            isStart = false;
            IsHelping = false;
            isPausePlay = false;
            IsAllPause = true;
            isFinish = false;
            IsAllowStart = false;
            isHelp = false;
            // Every flag is reset first, and then the tracked rotation update is killed by id.
            StaticRotateUpdate.Instance.Kill(CurrentRotateID);          //清理全部的魔方通过杀死这个ID
        }
        /// <summary>
        /// 清理所有的接口实例化
        /// </summary>
        public void CleanAllInterface()
        {
            // The view is closed and the corner data cleared before both references are nulled, so
            // this must not be called while either interface is already null.
            iMcFreeView.Close();
            irRotateCorner.CleanAllData();
            iMcFreeView = null;
            irRotateCorner = null;
        }

        /// <summary>
        /// 初始化对战要求的魔方
        /// </summary>
        /// <param name="mcName"></param>
        public void Fight_InitMC(string mcName)
        {
            // Replays the scramble saved by SaveFightInitList on the puzzle bound from mcName,
            // then allows play to start.
            InitByMcName(mcName);
            SetInitPath(PathOfFight_list);
            ShowInitRotate();
            IsAllowStart = true;
        }
        /// <summary>
        /// 是否可以执行魔方转动的指令
        /// </summary>
        public bool IsHelpingOrRotating()
        {
            // True when no rotation is running and starting is allowed.
            return !isRotating && IsAllowStart;
        }
        public PathOfMcList GetInitList()
        {
            // Snapshots the list in its transfer form. The returned PathOfMcList is separate from
            // InitPath_list.
            return new PathOfMcList(InitPath_list.ToL_Dto());
        }
        public PathOfMcList GetPlayList()
        {
            return new PathOfMcList(PathOfPlay_list.ToL_Dto());
        }
        public void SaveFightInitList(List<DtoPathOfMc> dtoPath_list)
        {
            PathOfFight_list = dtoPath_list;
        }
        /// <summary>
        /// 清理InitPath
        /// </summary>
        public void ClearInitPath()
        {
            // The pending init update is removed before the lists are emptied. Because the lists
            // are shared, clearing InitPath_list also empties the list assigned through
            // SetInitPath.
            irRotateCorner.RemoveInitUpdate();
            irRotateCorner.InitPathList.Clear();
            iMcFreeView.PathOfInit_List.Clear();
            InitPath_list.Clear();
        }

        public bool IsNoHelpStepLeft()
        {
            var tempBool = false;
            // The answer comes back through the event callback. It is false unless that callback
            // runs before StaticIssueEvent returns and receives an AbsMcFreeViewBase.
            RyAbsFrame.StaticIssueEvent(EventCode.Data_GetAbsMcFreeViewBase, null,
                f => {
                    var absMcFreeViewBase = f as AbsMcFreeViewBase;
                    if (absMcFreeViewBase == null) RyDebuger.LogError("freeview为空");
                    else
                        tempBool = absMcFreeViewBase.isNoHelpStepLeft();
                }, null);
            return tempBool;
        }

        #region 扩展的外部脚本

        private LD_McAllPartsTable mcAllPart;
        public LD_McAllPartsTable GetSinglePart()
        {
            // The table is looked up for McName on the first call only and is cached from then on.
            return mcAllPart ?? (mcAllPart = RyAbsFrame.GetRyData<McAllPartsData>().GenSinglePart(McName));
        }
        /// <summary>
        /// 是否允许求助的状态
        /// </summary>
        /// <returns></returns>
        public bool IsAllowHelp()
        {
            // Help is offered only when no help is active, no rotation is running, IsAllowStart is
            // set and the level is not finished.
            return !isHelp && IsHelpingOrRotating() && !isFinish;
        }
        /// <summary>
        /// 魔方转动部分流程
        /// </summary>
        /// <param name="fileName"></param>
        public void WriteDownTheMaterals(string fileName = null)
        {
            // A null or empty name falls back to a fixed file path.
            if (fileName.IsNullOrEmpty())
            {
                fileName = "C:/Users/someuser/Desktop/M.txt";
            }
            // The view's current corner materials are serialised to JSON with JsonUtility and
            // written as a single line. The writer is closed at the end.
            var materialsChange = iMcFreeView.GetAllCornerMaterials();
            var str3 = JsonUtility.ToJson(new McUsing.CMList(materialsChange));
            var sw = new System.IO.StreamWriter(fileName);
            sw.WriteLine(str3);
            sw.Close();
        }

        public string TempGetMaterialList()
        {
            // Same JSON as WriteDownTheMaterals, returned instead of written to a file.
            var materialsChange = iMcFreeView.GetAllCornerMaterials();
            var str3 = JsonUtility.ToJson(new McUsing.CMList(materialsChange));
            return str3;
        }
        /// <summary>
        /// 写下播放时间
        /// </summary>
        /// <param name="pathLIst"></param>
        public void WritePlayLIst(List<DtoPathOfMc> pathLIst = null)
        {
        }

        public void ResetNewMc(LD_McFormulasTable mcFormulasTable)
        {
            // The finish and help flags are saved here and restored by BackToOriangle, which has
            // to run later to end the preview.
            originIsFinish = isFinish;
            originIsHelp = isHelp;
            isFormulaLibrary = true;
            // Each CornerDetail is copied, so the snapshot keeps its angles even if ShowFormula
            // changes the live entries.
            var restMcRotateDictionary = McRotateDictionary.ToDictionary(keyValuePair => keyValuePair.Key,
                keyValuePair => new CornerDetail(keyValuePair.Value.Corner, keyValuePair.Value.Rotation));
            SaveOriangleMaterials();
            iMcFreeView.ShowFormula(mcFormulasTable);

            // The live dictionary object is kept and refilled with fresh copies of the snapshot,
            // so holders of the McRotateDictionary reference see the angles from before the
            // formula.
            McRotateDictionary.Clear();
            foreach (var pair in restMcRotateDictionary)
            {
                McRotateDictionary.Add(pair.Key, new CornerDetail(pair.Value.Corner, pair.Value.Rotation));       //在这里转了一手
            }
            // The formula's stored materials and solve path are applied, and the solve path
            // becomes the help path.
            var materialsChange = JsonUtility.FromJson<McUsing.CMList>(mcFormulasTable.MaterialsChange);
            iMcFreeView.PaintAllCorner(materialsChange.CornerMateralses);
            var pathOfMcList = JsonUtility.FromJson<PathOfMcList>(mcFormulasTable.SolvePath);
            iMcFreeView.SaveHelpPath(pathOfMcList.dtoPathOfMcs.ToS_Dto());
            // Setting isHelp makes IsAllowRotateView return true and sends pause requests to
            // HelpPause for the rest of the preview.
            isHelp = true;
        }

        public void ResetNewMc(CustomFormula formula)
        {
            // Same save, snapshot and restore as the table overload, but ShowFormula gets null and
            // no materials or help path are applied.
            originIsFinish = isFinish;
            originIsHelp = isHelp;
            isFormulaLibrary = true;
            var restMcRotateDictionary = McRotateDictionary.ToDictionary(keyValuePair => keyValuePair.Key,
                    keyValuePair => new CornerDetail(keyValuePair.Value.Corner, keyValuePair.Value.Rotation));
            SaveOriangleMaterials();
            iMcFreeView.ShowFormula(null);

            McRotateDictionary.Clear();
            foreach (var pair in restMcRotateDictionary)
            {
                McRotateDictionary.Add(pair.Key, new CornerDetail(pair.Value.Corner, pair.Value.Rotation));       //在这里转了一手
            }
            isHelp = true;
        }

        public void SaveOriangleMaterials()
        {
            // Overwrites the only saved copy, so the most recent call decides what
            // BackOriangleMaterials restores.
            oriangleMaterials = iMcFreeView.GetAllCornerMaterials();
        }
        public void BackOriangleMaterials(bool isClassicMaterials = false)
        {
            // Only the classic path consults level and skin data. Otherwise the saved materials
            // are painted back directly.
            if (isClassicMaterials)
            {
                var levelTable = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetSingleClassicTable(mcLevelDataInfo.McAssetName, mcLevelDataInfo.LevelIndex);
                // A classic paint of "NULL" means that the level has none. That case, and a
                // missing table, fall through to the skin and saved-materials choice below.
                if (levelTable != null && !levelTable.ClassicPaint.Equals("NULL"))
                {
                    var materialsChange = JsonUtility.FromJson<McUsing.CMList>(levelTable.ClassicPaint);
                    iMcFreeView.PaintAllCorner(materialsChange.CornerMateralses);
                }
                else
                {
                    var isCurrentSkinStrictJudge = true;
                    // The same rule as in InitData applies: classic levels below the puzzle's
                    // highest index skip the skin and use the saved materials.
                    if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
                    {
                        var maxIndex = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcLevelDataInfo.McAssetName);
                        if (mcLevelDataInfo.LevelIndex < maxIndex)
                        {
                            isCurrentSkinStrictJudge = false;
                        }
                    }
                    // On strict levels the player's current skin is applied when there is one, and
                    // the saved materials are used when there is none.
                    if (isCurrentSkinStrictJudge)
                    {
                        var current = RyAbsFrame.GetRyData<SkinData>().GetCurrentSkin(mcLevelDataInfo.McAssetName);
                        if (current != null)
                        {
                            RyAbsFrame.GetRyManager<McSkinManager>().InitCurrentSkin(current);
                        }
                        else
                        {
                            iMcFreeView.PaintAllCorner(oriangleMaterials);
                        }
                    }
                    else
                    {
                        iMcFreeView.PaintAllCorner(oriangleMaterials);
                    }
                }
            }
            else
            {
                iMcFreeView.PaintAllCorner(oriangleMaterials);
            }
        }
        /// <summary>
        /// 回到最初的mc状态
        /// </summary>
        public void BackToOriangle(bool isClassicMaterial = false, RollBackType type = RollBackType.Default)
        {
            // Materials are restored first, then the view rolls back according to type. After
            // that, core touches are re-enabled and the flags saved by ResetNewMc are put back.
            BackOriangleMaterials(isClassicMaterial);
            iMcFreeView.BackToOriangle(type);
            Core.GetComponent<CornerRotateCell>().allowSend = true;
            isFormulaLibrary = false;
            isFinish = originIsFinish;
            isHelp = originIsHelp;
        }

        public void SetAllowRotateCorner(bool isAllowRotate)
        {
            // Turns the core cell's sending on or off. Per SetTouchEffect, the core cell is what
            // passes on touch input.
            Core.GetComponent<CornerRotateCell>().allowSend = isAllowRotate;
        }

        public void RequestBreakInit(bool isNeedMoveIndex = true, Action callBack = null)
        {
           irRotateCorner.RequestBreakInit(isNeedMoveIndex,callBack);
        }

        public void SetMcLoadType(McLoadType type = McLoadType.Normal)
        {
            // Called with no argument it selects Normal. The value takes effect at the next
            // InitData.
            CurrentMcLoadType = type;
        }

        public void ClearActuallyInitPath()
        {
            ActuallyInitPathList.Clear();
        }
        #endregion

        #region 读取xml文件内容

        /// <summary>
        /// Name-to-object map built by SetToDic, in which names seen an even number of times are
        /// missing.
        /// </summary>
        private Dictionary<string, GameObject> SinglaGoDic;
        protected override void RegisterCareEvent()
        {
            // Subscribes the handlers to the frame's events and hooks OnSceneClose into four
            // scenes' close events, then builds CreatDic. Every creation helper depends on that
            // last step.
            EventModule.ExWatchEvent(EventCode.Logic_McLoadCompleted, OnMCLoadCompleted);
            EventModule.ExWatchEvent(EventCode.Logic_McPlay_Start, OnClickStart);
            EventModule.ExWatchEvent(EventCode.Logic_McPlay_Pause, OnClickPause);
            EventModule.ExWatchEvent(EventCode.Logic_PickRotatePart, OnPick);
            EventModule.ExWatchEvent(EventCode.Logic_DragRotatePart, OnDrag);
            EventModule.ExWatchEvent(EventCode.Logic_MagicCubeFinish, OnMcFinish);
            EventModule.ExWatchEvent(EventCode.Logic_MagicCubeHelpFinish, OnMcHelpFinish);
            EventModule.ExWatchEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, OnSocketFightDrag);
            EventModule.ExWatchEvent(RyEventCode.App_ReturnInit, OnReturnInit);
            EventModule.ExWatchEvent(EventCode.Logic_SocketFight_Start_Play, OnSocketPlayStart);
            EventModule.ExWatchEvent(EventCode.Logic_SetTouchEffectAble, SetTouchEffect);
            ScenePyraminx.Instance.OnClose += OnSceneClose;
            SceneCustomFormula.Instance.OnClose += OnSceneClose;
            SceneFormulaTranscribe.Instance.OnClose += OnSceneClose;
            SceneItemShow.Instance.OnClose += OnSceneClose;
            GetAllIStaticCalculate();
        }

        void SetTouchEffect(RyEventData eventData)
        {
            // The event data must be a bool, because it is cast directly.
            var isSet = (bool) eventData.Data;
            if (isSet)
                CoreCell.StartSendTouchUpAndDown();
            else
            {
                CoreCell.StopSendTouchUAndDown();
            }
        }

        private void OnMcHelpFinish(RyEventData eventData)
        {
            // A finished help playback counts as finishing the level, and a float tip is shown.
            IsHelping = false;
            isFinish = true;
            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经完成该游戏关卡", null);
        }

        void OnReturnInit(RyEventData eventData)
        {
            // If the play scene is open, a Scene_Close event is issued for it; otherwise
            // OnSceneClose runs directly. In both cases the interface references are dropped
            // afterwards.
            GameObject go = ScenePyraminx.Instance.Root;
            if (go != null && go.activeInHierarchy)
            {
                this.ExIssueEvent(RyEventCode.Scene_Close, ScenePyraminx.Instance, null);
            }
            else
            {
                OnSceneClose();
            }

            CleanInterface();
        }

        /// <summary>
        /// The finish check that InitData, Restart and the strict-judge methods point at the view's
        /// JudgeLevelFinish. It is null for load types without one.
        /// </summary>
        Action LevelJudge;
        public GameObject McRoot;
        public bool isRotating;
        /// <summary>
        /// Starts true, so input stays paused until the Start event arrives.
        /// </summary>
        public bool IsAllPause = true;
        public bool IsHelping;
        public bool isFinish;
        public bool isHelp;
        /// <summary>
        /// Set by OnClickStart and cleared by CleanAllData and Restart. Until it is set,
        /// IsAllowRotateView returns true.
        /// </summary>
        private bool isStart;
        public bool isPausePlay;
        /// <summary>
        /// 表示临时状态保存的转动记录
        /// </summary>
        public bool isFormulaLibrary;
        /// <summary>
        /// Materials captured by SaveOriangleMaterials and painted back by BackOriangleMaterials.
        /// </summary>
        private List<McUsing.CornerMaterals> oriangleMaterials;
        public string McName;
        /// <summary>
        /// Last screen position used by GuideFreeview. It starts at the same point where
        /// GuideMcFreeView's tween starts.
        /// </summary>
        private Vector2 lastPos = new Vector2(616, 1026);
        void OnMcFinish(RyEventData eventData)
        {
            isFinish = true;
        }
        void OnPick(RyEventData eventData)
        {
            // Input is ignored while the play-target view is open.
            if (isViewTargetOpen())
                return;
            // Picking checks the isRotating field directly, whereas dragging checks isMcRotating,
            // which also covers puzzles driven by update lists.
            bool isNoAllow =
                IsHelping      //帮助中
                ||
                isRotating    //转动中
                ||
                isFinish;     //结束
            if (isNoAllow)
            {
                return;
            }
            irRotateCorner.OnPick(eventData);
        }

        bool isViewTargetOpen()
        {
            // The target view counts as open only when its root exists and is active in the
            // hierarchy.
            if (ViewPlayTarget.Instance.ViewRoot == null)
                return false;
            if (!ViewPlayTarget.Instance.ViewRoot.activeInHierarchy)
                return false;
            return true;
        }

        void OnDrag(RyEventData eventData)
        {
            OnNormalDrag(eventData);
        }

        void OnNormalDrag(RyEventData eventData)
        {
            if (isViewTargetOpen())
                return;
            // Drags are dropped while help is running, while a rotation is in progress (including
            // before any level info exists) and after the level is finished.
            bool isNoAllow =
                IsHelping      //帮助中
                ||
                isMcRotating    //转动中
                ||
                isFinish;     //结束
            if (isNoAllow)
                return;
            irRotateCorner.OnDrag(eventData);
        }

        private void OnClickStart(RyEventData eventData)
        {
            // Start clears both pause flags and marks play as started, after which
            // IsAllowRotateView applies the pause checks.
            isStart = true;
            IsAllPause = false;
            isPausePlay = false;
        }

        private void OnClickPause(RyEventData eventData)
        {
            // Outside help, pause only sets isPausePlay. During help, both flags are cleared and
            // the pause is sent to the help playback.
            if (!isHelp)
            {
                IsAllPause = false;
                isPausePlay = true;

            }
            else
            {
                IsAllPause = false;
                isPausePlay = false;
                iMcFreeView.HelpPause();
            }
        }
        /// <summary>
        /// 主要的角度信息
        /// </summary>
        private McLevelDataInfo mcLevelDataInfo;
        /// <summary>
        /// Resolved on the first load-completed event and reused afterwards.
        /// </summary>
        McLevelManager mcLevelManager;

        private void OnMCLoadCompleted(RyEventData eventData)
        {
            // The event data must be a McLevelDataInfo, because its load type and asset name are
            // read without a null check.
            if (mcLevelManager == null)
            {
                mcLevelManager = RyAbsFrame.GetRyManager<McLevelManager>();
            }
            mcLevelDataInfo = eventData.Data as McLevelDataInfo;
            CurrentMcLoadType = mcLevelDataInfo.CurrentMcLoadType;
            this.McName = mcLevelDataInfo.McAssetName;
            McRoot = RyAbsFrame.GetRyData<ExtraData>().GetData<GameObject>("McRootGo");
            // Both name indexes are rebuilt from the new McRoot before InitData, which relies on
            // the part tables matching this hierarchy.
            SinglaGoDic.Clear();
            SetToDic(McRoot);
            ReadMcPartsToDic();
            var ldMcAllPartsTable = RyAbsFrame.GetRyData<McAllPartsData>().GenSinglePart(McName);
            InitData(ldMcAllPartsTable, mcLevelDataInfo);
        }
        /// <summary>
        /// 用于存储魔方所有部件的名字以及该部件
        /// </summary>
        public Dictionary<string, GameObject> McWholeDic { get; private set; }


        private void ReadMcPartsToDic()
        {
            // A new dictionary is created on every load, so references taken before the load keep
            // the old contents.
            McWholeDic = new Dictionary<string, GameObject>();
            ReadMcOneParts(McRoot);
        }

        private void ReadMcOneParts(GameObject go)
        {
            // Walks the hierarchy depth first in child order, so every descendant is recorded, not
            // only direct children.
            var childCount = go.transform.childCount;
            if (childCount == 0)
            {
                return;
            }
            for (var i = 0; i < childCount; i++)
            {
                var child = go.transform.GetChild(i);

                // When names repeat, the object visited last wins. For example, two parts named
                // "edge" under different parents map to whichever one is visited later.
                if (McWholeDic.ContainsKey(child.name))
                {
                    McWholeDic[child.name] = child.gameObject;
                }
                else
                {
                    McWholeDic.Add(child.name, child.gameObject);
                }
                ReadMcOneParts(child.gameObject);
            }
        }

        private void SetToDic(GameObject go)
        {
            // Walks the hierarchy depth first, toggling each name in and out of the dictionary.
            var childCount = go.transform.childCount;
            for (var i = 0; i < childCount; i++)
            {
                var child = go.transform.GetChild(i);
                var childGo = child.gameObject;
                // A second object with the same name removes the entry instead of replacing it.
                // One "A" is kept, two leave none, and a third puts the third object back, so only
                // names seen an odd number of times remain.
                if (SinglaGoDic.ContainsKey(childGo.name))
                {
                    SinglaGoDic.Remove(childGo.name);
                }
                else
                {
                    SinglaGoDic.Add(childGo.name, childGo);
                }
                SetToDic(childGo);
            }
        }

        public GameObject FindSingla(string name)
        {
            // Returns null for names that are absent, including names that occurred an even number
            // of times.
            return SinglaGoDic.ContainsKey(name)
                ? SinglaGoDic[name]
                : null;
        }
        #endregion
        #region 展示初始化动画 调用

        private void ShowInitRotate()
        {
            // Prepares the corner implementation for a fight, then plays the init path from its
            // first step.
            irRotateCorner.BeforeFightInit();
            irRotateCorner.ShowInitPath(0);
        }

        #endregion
        /// <summary>
        /// 这个id用来保存当前id
        /// </summary>
        public int CurrentRotateID { get; private set; }

        /// <summary>
        /// The stored id is used by isMcRotating, Restart, CleanAllData, CheckRotating and
        /// GetCurrentUDL, and -1 is treated as no tracked rotation.
        /// </summary>
        public void SaveRotateID(int index)
        {
            CurrentRotateID = index;
        }
        #region 直接求助的方法，不需要经过转转魔方

        public void HelpGoFront()
        {
            iMcFreeView.GoFront();
        }
        public void HelpGoBack()
        {
            iMcFreeView.GoBack();
        }

        public void HelpGoFrontFormula(Action<bool> changeButtonAction = null)
        {
            iMcFreeView.GoFrontFormula(changeButtonAction);
        }

        public void HelpGoBackFormula(Action<bool> changeButtonAction = null)
        {
            iMcFreeView.GoBackFormula(changeButtonAction);
        }
        #endregion

        #region 新手引导的方法
        public void GuideMcRotate(Gesture gesture, Action callback)
        {
            Vector2 start = new Vector2(363, 839);
            Vector2 target = new Vector2(387, 839);
            // Simulates the Start event so that the tutorial rotation runs with play started and
            // unpaused.
            OnClickStart(null);
            // The tutorial rotation always goes to the double-triangle corner implementation,
            // whichever puzzle is bound.
            McDoubleTriangleCorner.Instance.GuideRotate(gesture, callback);
        }

        public void GuideMcFreeView(Action callback)
        {
            float mouseX = 616;
            float mouseY = 1026;
            float duration = 1.5f;

            // The x tween moves from 616 to -337 over 1.5 seconds. On each update it rotates the
            // camera, and when it completes it invokes callback, which therefore must not be null.
            var AnimX = DOTween.To(() => mouseX, x => mouseX = x, -337, duration).OnComplete(callback.Invoke).OnUpdate(
                () =>
                {
                    GuideFreeview(mouseX, mouseY);
                });

            // The y tween moves from 1026 to 246 over the same duration. When it starts playing it
            // also starts the x tween, so both axes advance together.
            DOTween.To(() => mouseY, y => mouseY = y, 246, duration).OnPlay(
                () =>
                {
                    AnimX.Play();
                }).Play();
        }
        void GuideFreeview(float x, float y)
        {
            var bb = new Vector2(x, y);

            // The camera orbits the object named "corep", which must exist in the scene when this
            // runs.
            var point = GameObject.Find("corep").transform;
            var tempWorldPos = point.position;
            // The orbit axis is the cross product of the world points under the new and the
            // previous screen positions.
            var R = Vector3.Cross(Camera.main.ScreenToWorldPoint(bb), Camera.main.ScreenToWorldPoint(lastPos));
            // Degrees per step are 0.3 times the screen distance moved. For example, a 10-pixel
            // move turns the camera 3 degrees.
            var speed = Vector2.Distance(lastPos, bb) * 0.3f;
            Camera.main.transform.RotateAround(tempWorldPos, R, speed);
            lastPos = bb;
        }
        public void GuideMcHelp(Action callBack)
        {
            // The callback is stored on the double-triangle view before the classic play view
            // sends its help request.
            FreeView_DoubleTriangle.Instance.GuideNoHelpCallBack = callBack;
            ViewPlayClassic.Instance.SendHelpProtocol();
        }

        public void GuideMcReStart(Action callBack)
        {
            // The callback is stored on the double-triangle corner before the classic play view
            // resets for a restart.
            McDoubleTriangleCorner.Instance.GuideRestartCallBack = callBack;
            ViewPlayClassic.Instance.ReSetForReStart();
        }
        #endregion

        #region 新手求助的方法
        public string GetStandardMcName(string mcName)
        {
            // Returns the first registered asset name found inside mcName, and null when there is
            // no match or no detail list.
            List<LD_McDetailTable> temp = RyAbsFrame.GetRyData<McDetailData>().AllMcDetails;
            if (temp != null)
            {
                var count = temp.Count;
                for (int i = 0; i < count; i++)
                {
                    // A substring match, so list order matters when one asset name contains
                    // another. For example, "mc_cube_skin2" matches whichever contained asset name
                    // comes first.
                    if (mcName.Contains(temp[i].McAssestName))
                    {
                        return temp[i].McAssestName;
                    }
                }
                RyDebuger.LogError(string.Format("魔方资源名规范失败返回空值！此魔方名为：{0}", mcName));
            }
            return null;
        }


        /// <summary>
        /// Puzzles listed here take their rotation state from StaticRotateUpdate update lists
        /// rather than from the isRotating field.
        /// </summary>
        private readonly List<string> NewMcList = new List<string>()
        {
            "mc_double_cube",
            "mc_pyraminx_diamond",
            "mc_4x4_cube",
            "mc_5x5_cube",
            "mc_skewb_cube",
            "mc_4x4_triangle",
            "mc_5x5_triangle",
            "mc_3x3_egg",
            "mc_curvy_copter_plus",
            "mc_ghost_hedgehog",
            "mc_kokonotsu_pillow",
            "mc_pocket_cube",
            "mc_megaminx",
            "mc_skewb_diamond",
        };
        private void OnNewMcRestart(Action onRestartFinish = null)
        {
        }

        public bool CheckIsNewMc()
        {
            // Uses the loaded level's asset name, so a load must have set mcLevelDataInfo first.
            return NewMcList.Contains(mcLevelDataInfo.McAssetName);
        }

        public bool CheckIsNewMc(string mcName)
        {
            return NewMcList.Contains(mcName);
        }

        public bool CheckRotating(int id = -1)
        {
            // -1 means "use CurrentRotateID". If that is also -1, the method reports no rotation
            // without querying StaticRotateUpdate.
            int index = id == -1 ? CurrentRotateID : id;
            if (index == -1)
            {
                return false;
            }
            return StaticRotateUpdate.Instance.CheckRotating(index);
        }

        public void Load(LoadSlotCellData loadSlotCellData)
        {
            // Replaces the level info with a new empty one, then plays the saved path from step 0.
            mcLevelDataInfo = new McLevelDataInfo();
            irRotateCorner.InitPathList = loadSlotCellData.McArchive.PathList;
            irRotateCorner.ShowInitPath(0);
        }

        public UpdateList GetCurrentUDL(int index = -1)
        {
            // -1 means "use CurrentRotateID". The result is whatever StaticRotateUpdate holds for
            // that id, possibly null.
            int updateIndex = index == -1 ? CurrentRotateID : index;
            return StaticRotateUpdate.Instance.GetUp(updateIndex);
        }

        public void BindingStepFinishEvent(UpdateList.BindingEvent bindingEvent)
        {
            // With isMcUDL set, the event is attached to the current update list if that list is
            // still rotating, and it runs immediately when there is no list or the list is idle.
            if (isMcUDL)
            {
                var updateL = GetCurrentUDL();
                if (updateL == null)
                {
                    bindingEvent.Excute();
                }
                else if (updateL.isRotating)
                {
                    updateL.BindingOnStepEndEvent(bindingEvent);
                }
                else
                {
                    bindingEvent.Excute();
                }

            }
            else
            {
                // Otherwise a running rotation keeps the event on the corner implementation, which
                // holds one binding at a time, and an idle puzzle runs it immediately.
                if (isRotating)
                {
                    irRotateCorner.BindingEvent = bindingEvent;
                }
                else
                {
                    bindingEvent.Excute();
                }
            }
        }

        public void RemoveBinding()
        {
            // Drops only the binding held by the corner implementation. Events attached to update
            // lists are not affected.
            irRotateCorner.BindingEvent = null;
        }

        public void ItemShow(GameObject go)
        {
            // The view supplies the path list, and the corner implementation plays it.
            var pathList = iMcFreeView.ItemShow();
            irRotateCorner.itemShow(pathList);
        }
        public void InitDataForItemShow(GameObject go)
        {
            // A lighter version of InitData for item show: it indexes go, binds the core and
            // interfaces and builds the part dictionaries. It does not reset state, enable touch
            // sending, save materials or set a judge.
            McName = go.name;
            McRoot = go;
            SinglaGoDic.Clear();
            SetToDic(McRoot);
            ReadMcPartsToDic();

            var ldMcAllPartsTable = RyAbsFrame.GetRyData<McAllPartsData>().GenSinglePart(McName);

            // go's name must be a key in the parts data, because its Core entry is used to find
            // the core child.
            Core = McRoot.transform.FindChild(ldMcAllPartsTable.Core).gameObject;
            CoreCell = Core.AddComponent<CornerRotateCell>();
            InitByMcName(ldMcAllPartsTable.McName);
            McRotateDictionary = irRotateCorner.InitRotatePartList(ldMcAllPartsTable.DragRotatePart);
            InitOtherPartsList(ldMcAllPartsTable.PositionPart, ldMcAllPartsTable.OtherFacePart);  //显示的部件不同
            irRotateCorner.Init();
            iMcFreeView.Init();
        }

        public void RequestStrictMcFinishJudge()
        {
            // Classic levels below the highest index keep their current judge. All other levels
            // switch to strict judging.
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                var maxIndex = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(McName);
                if (mcLevelDataInfo.LevelIndex < maxIndex)
                {
                    return;
                }
            }
            iMcFreeView.UseStrictMcFinishJudge();
            LevelJudge = iMcFreeView.JudgeLevelFinish;
        }
        public void UnUseStrictMcFinishJudge()
        {
            // Switches the view to lenient judging, reinstalls its judge and runs it at once, so a
            // puzzle that already meets the looser rule finishes immediately.
            iMcFreeView.UnUseStrictMcFinishJudge();
            LevelJudge = iMcFreeView.JudgeLevelFinish;
            LevelJudge();
        }
        public void ExcuteCommand(string command, params object[] datas)
        {
            // The command is dropped silently when no view is bound.
            if (iMcFreeView != null)
                iMcFreeView.ExcuteCommand(command, datas);
        }

        #endregion
        #endregion
    }
}
