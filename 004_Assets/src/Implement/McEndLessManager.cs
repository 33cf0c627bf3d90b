/*
 * Runs the cube's endless mode. Start marks the mode active, resets the step index and blocks
 * rotate input. It then asks the free view to build a level, handing it SaveList so the step list
 * can be stored, and passes that list with OnShowFinish to the rotate-corner interface. While the
 * mode is active, each single-step rotate event is bundled with the stored list, the current
 * index, the attach data and the axis, and sent to the free view's JudgeEndlessSingleStep command,
 * which answers through SpliteByJudge. Closing SceneEndLess ends the mode, and StartRotate replays
 * a path built from the list and reopens input.
 */
using System;
using System.Collections.Generic;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Mc.AbsBaseClass;

namespace Implement
{
    /// <summary>
    /// 魔方无尽模式，魔方核心逻辑的入口类
    /// </summary>
    public sealed class McEndLessManager : RyAbsManager
    {
        #region 初始化单例

        /// <summary>
        /// ThreadStatic gives each thread its own _instance, so reading Instance from another
        /// thread builds a separate manager.
        /// </summary>
        [ThreadStatic]
        static McEndLessManager _instance;

        static McEndLessManager() { }

        private McEndLessManager()
        {
        }
        public static McEndLessManager Instance
        {
            get
            {
                return _instance ?? (_instance = new McEndLessManager());
            }
        }
        #endregion

        #region 初始化
        /// <summary>
        /// root设置进入框架中
        /// </summary>
        public static void SetToFrame()
        {
            // Only the first call initialises and registers the manager; later calls just log.
            if (!RyAbsFrame.IsSetManager<McEndLessManager>())
            {
                var ta = Instance;
                ta.Init();
                RyAbsFrame.SetRyManager<McEndLessManager>(ta);
            }
            else
            {
                RyDebuger.Log(Instance + " is Inited");
            }
        }

        protected override void RegisterCareEvent()
        {
            // Step events are acted on only while isEnterEndLess is true, which Start sets.
            this.ExWatchEvent(EventCode.Logic_MagicCubeMoveStep, OnSingleRotate);
            this.ExWatchEvent(EventCode.Logic_ThrowAttachCornerData, OnCatchAttachCornerData);

            // Closing the endless scene clears the flag, so OnSingleRotate drops any step events
            // that arrive afterwards.
            SceneEndLess.Instance.OnClose += () =>
            {
                isEnterEndLess = false;
            };
        }
        #endregion

        private McRotateManager mcRotateManager;

        private List<DtoPathOfMc> CurrentDtoList = new List<DtoPathOfMc>();

        /// <summary>
        /// Zero-based position in CurrentDtoList of the step the player is expected to make next;
        /// Start resets it to 0.
        /// </summary>
        int CurrentIndex = 0;

        private bool _isEnterEndLess = false;

        public bool isEnterEndLess
        {
            get { return _isEnterEndLess; }
            private set { _isEnterEndLess = value; }
        }

        #region 获取静态类的数据
        /// <summary>
        /// 获取到静态类传过来的方向数据
        /// </summary>
        private List<string> AttachDataList;
        /// <summary>
        /// Axis and AttachDataList stay null until a Logic_ThrowAttachCornerData event arrives;
        /// OnSingleRotate forwards them unchanged with every judged step.
        /// </summary>
        private string Axis;

        private void OnCatchAttachCornerData(RyEventData eventData)
        {
            // Expects a PacketTData payload; with any other payload data is null and the GetData
            // call throws.
            var data = eventData.Data as PacketTData;
            AttachDataList = data.GetData<List<string>>("AttachDataList");
            Axis = data.GetData<string>("Axis");
        }
        #endregion

        #region 开始执行魔方
        /// <summary>
        /// 无尽模式接管魔方并且保存dtoList
        /// </summary>
        /// <param name="list"></param>
        private void SaveList(List<DtoPathOfMc> list)
        {
            // Keeps the caller's list reference, so any later changes to that list are seen here.
            CurrentDtoList = list;
        }

        /// <summary>
        /// 打乱完成后开始游戏
        /// </summary>
        private void OnShowFinish()
        {
        }

        /// <summary>
        /// 魔方转动单步后回调
        /// </summary>
        /// <param name="eventData"></param>
        private void OnSingleRotate(RyEventData eventData)
        {
            if (isEnterEndLess == false)
                return;
            // The event payload must be a DtoPathOfMc; anything else ends in the exception below.
            var dto = eventData.Data as DtoPathOfMc;
            if (dto == null)
            {
                throw new Exception("并没有正确传输dto进来");
            }
            PacketTData data = new PacketTData();
            data.AddData<DtoPathOfMc>("CurrentDto", dto);
            data.AddData<List<string>>("AttachDataList", AttachDataList);
            data.AddData<List<DtoPathOfMc>>("DtoList", CurrentDtoList);
            data.AddData<int>("CurrentIndex", CurrentIndex);
            data.AddData<string>("Axis", Axis);

            // The judge reports its verdict through this callback, and only SpliteByJudge moves
            // CurrentIndex forward.
            data.AddData<Action<bool, DtoPathOfMc>>("CallBack", SpliteByJudge);

            // The rotate manager is looked up on the first judged step and then reused.
            if (mcRotateManager == null)
            {
                mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
            }
            mcRotateManager.iMcFreeView.ExcuteCommand("JudgeEndlessSingleStep", data);
            return;
        }

        /// <summary>
        /// 根据判断的结果决定接无尽的下一步
        /// </summary>
        /// <param name="ispass"></param>
        private void SpliteByJudge(bool ispass, DtoPathOfMc dto)
        {
            if (ispass == true)
            {
                RyDebuger.LogError(string.Format("第【{0}】步正确，【{1}】", CurrentIndex, dto.CornerName + "   " + dto.Rotation));
                // With 3 steps, a pass at index 2 logs overall success and leaves the index at 2,
                // while a pass at index 0 moves it to 1.
                if (CurrentIndex == CurrentDtoList.Count - 1)
                {
                    RyDebuger.LogError("整个魔方成功");
                    return;
                }
                else
                {
                    CurrentIndex++;
                }
            }
            else
            {
                // A wrong move leaves CurrentIndex as it is, so the same step has to be made
                // again; the log shows the expected move next to the actual one.
                RyDebuger.LogError(string.Format("第【{0}】步错误，原版【{1}】，你的操作【{2}】",
                    CurrentIndex, CurrentDtoList[CurrentIndex].CornerName + "  " + CurrentDtoList[CurrentIndex].Rotation, dto.CornerName + "   " + dto.Rotation));
            }
        }



        #endregion

        public void NextLevel()
        {

        }

        /// <summary>
        /// 开始传入有效数据
        /// </summary>
        /// <param name="data"></param>
        public void Start(PacketTData data)
        {
            isEnterEndLess = true;
            CurrentIndex = 0;

            // This local variable shadows the field. Input stays blocked until StartRotate sets
            // IsAllowStart back to true.
            var mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
            mcRotateManager.IsAllowStart = false;
            if (data == null)
            {
                throw new Exception("并没有传入有效的数据");
            }
            var iMcFreeV = data.GetData<IMcFreeView>("iMcFreeView");
            var iMcRotateC = data.GetData<IRotateCorner>("iMcRotateCorner");
            var name = data.GetData<string>("McName");
            // Level settings come from the framework's ExtraData entry "EndLessModeInfo", and
            // SaveList is attached so the level builder can hand back its step list.
            var modeData = RyAbsFrame.GetRyData<ExtraData>().GetData<PacketTData>("EndLessModeInfo");
            //1,传入数据，请求创建魔方配置信息
            modeData.AddData<Action<List<DtoPathOfMc>>>("SaveList", SaveList);
            iMcFreeV.ExcuteCommand("CreatEndLessLevel", modeData);

            //2，让魔方进行打乱操作，打乱完成回调为游戏开始
            PacketTData to = new PacketTData();
            // CurrentDtoList is read here, after CreatEndLessLevel was sent, so it holds whatever
            // SaveList last stored by this point.
            to.AddData<List<DtoPathOfMc>>("List", CurrentDtoList);
            to.AddData<Action>("OnShowFinish", OnShowFinish);
            iMcRotateC.ExcuteCommand("CreatEndLessLevel", to);
        }

        /// <summary>
        /// 恢复状态的时候，调用这个函数，然后拒绝输入，执行此函数控制魔方参入输入
        /// </summary>
        public void StartRotate()
        {
            var rotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
            // Each entry of the path built from CurrentDtoList is applied through RotateNoRember,
            // and then input is allowed again.
            var attachData = McUsing.MakeReverseMcPath(CurrentDtoList, null);
            attachData.ForEach(dto =>
            {
                rotateManager.RotateNoRember(dto.CornerName, dto.Rotation);
            });
            rotateManager.IsAllowStart = true;
        }
    }
}
