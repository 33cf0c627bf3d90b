/*
 * Keeps player stamina in step with the server through a repeating timer that lives for one login
 * session. Login success builds the timer info and asks the event module to create the timer. The
 * creation callback starts it, and each tick sends User_UpdateStamina and stores the returned
 * DtoUserExtend on success. A login elsewhere (App_OtherLogin) or a return to the init screen
 * destroys the timer through the same timer info. The instance is private, so the framework
 * registration made in SetToFrame is the only handle other code has to it.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.Timer;
using Share_mc.Protocol;

namespace Implement
{
    public sealed class UpdateStaminaManager : RyAbsManager
    {

        #region 单例模式

        [ThreadStaticAttribute] private static UpdateStaminaManager _instance;

        private UpdateStaminaManager()
        {
        }


        /// <summary>
        /// Private: outside code reaches this manager only through the framework after SetToFrame.
        /// </summary>
        private static UpdateStaminaManager Instance
        {
            get { return _instance ?? (_instance = new UpdateStaminaManager()); }
        }

        /// <summary>
        /// 将管理器设置到框架中
        /// </summary>
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetManager<UpdateStaminaManager>())
            {
                UpdateStaminaManager inst = Instance;
                //初始化管理器
                inst.Init();
                //设置管理器
                RyAbsFrame.SetRyManager(inst);
            }
            else
            {
                Rycommon.Debug.RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }

        #endregion

        private string updateStaminaTimerName = "UpdateStamina";

        private RyCreateTimerInfo updateStaminaTimerInfo;



        #region 初始化
        private void InitUpdateStaminaTimer(RyEventData ryEventData)
        {
            // A REPEAT timer named "UpdateStamina" is created with 300 and 0 as its timing
            // arguments. Its info object is kept so the destroy paths can name the same timer.
            // Each login success builds a new info object and issues another create.
            updateStaminaTimerInfo = new RyCreateTimerInfo(updateStaminaTimerName, UpdateStaminaCreateCallback,
                UpdateStaminaCallback, 300, 0, RyTimerType.REPEAT);
            //创建一个用于恢复体力的计时器
            EventModule.HandleEvent(EventCode.Timer_Create, null, null,
                updateStaminaTimerInfo);
        }



        private void UpdateStaminaCreateCallback(RyTimer timer)
        {
            // Creation does not start the timer; this callback starts it once the timer module has
            // built it.
            timer.Start();
        }

        private static Action<RyAbsProtocol> aln;

        private void UpdateStaminaCallback(RyTimer timer)
        {
            Rycommon.Debug.RyDebuger.Log("尝试更新体力");
            // Reset(true) is applied to the protocol before sending on every tick. Error codes
            // other than success are ignored by Default(null).
            RyAbsProtocol.Init(McLogicCode.User_UpdateStamina, null).Reset(true).SendProtocol(p =>
            {
                p.ErrorCode.Swith(p)
                    .Case(RyErrorCode.Common_Success.Value, ap =>
                    {
                        // The DTO is stored exactly as returned on success, with no null check
                        // before replacing the user's extension data.
                        var dto = p.GetMessage<DtoUserExtend>();
                        //设置玩家拓展Dto对象
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dto;
                    }).Default(null);
            });
        }

        #endregion

        #region 计时器回调

        /// <summary>
        /// 尝试彻底清空计时器
        /// </summary>
        /// <param name="eventData"></param>
        private void ProcessOtherLogin(RyEventData eventData)
        {
            //移除定时器
            RyAbsFrame.StaticIssueEvent(EventCode.Timer_Destroy, updateStaminaTimerInfo, null);
        }

        /// <summary>
        /// 返回初始化界面
        /// </summary>
        /// <param name="ryEventData"></param>
        private void OnReturnInit( RyEventData ryEventData)
        {
            // Same destroy as ProcessOtherLogin, so returning to the init screen also stops
            // stamina requests until the next login builds a new timer.
            RyAbsFrame.StaticIssueEvent(EventCode.Timer_Destroy, updateStaminaTimerInfo, null);
           
        }

        #endregion

        protected override void RegisterCareEvent()
        {
            // Two events use StaticWatchEvent, while App_ReturnInit is added on the event module
            // keyed by ToString().
            RyAbsFrame.StaticWatchEvent(EventCode.Net_LoginSucceed, InitUpdateStaminaTimer);
            RyAbsFrame.StaticWatchEvent(EventCode.App_OtherLogin, ProcessOtherLogin);
            EventModule.AddEvent(EventCode.App_ReturnInit, OnReturnInit,ToString());

        }

 
    }
}
