/*
 * Handles clicks on daily tasks. SetToFrame registers the manager without calling Init, then adds
 * the Logic_OnclickTask handler. OnClickTask checks the clicked DtoTaskDay in order: already
 * claimed, completed but unclaimed, or still in progress. Only the unclaimed case goes to the
 * server. On success it updates the user extension data, plays a sound, shows a tip, marks the
 * reward in the task data and refreshes red points. Progress is reported in a dialog showing how
 * many completions remain.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.View;
using Share_mc.Protocol;

namespace Implement
{
    public sealed class TaskManager : RyAbsManager
    {

        #region 静态

        [ThreadStaticAttribute] private static TaskManager m_Instance;

        /// <summary>
        /// Declared but not read or written anywhere in this class.
        /// </summary>
        private List<DtoTaskDay> DtoTaskDay_list = new List<DtoTaskDay>();

        private TaskManager()
        {
        }

        public static TaskManager Instance
        {
            get
            {
                if(m_Instance == null)
                {
                    m_Instance = new TaskManager();
                }

                return m_Instance;
            }
        }

        #endregion

        /// <summary>
        /// 将管理器设置到框架中
        /// </summary>
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetManager<TaskManager>())
            {
                TaskManager inst = Instance;
                RyAbsFrame.SetRyManager(inst);
            }

            // This AddEvent runs on every SetToFrame call, including when the manager was already
            // registered, keyed by the instance's string.
            RyAbsFrame.GetRyModule<RyAbsEventModule>()
                .AddEvent(EventCode.Logic_OnclickTask, Instance.OnClickTask, Instance.ToString());
        }

        private void PlaySoundEffect()
        {
            McUsing.SendSoundEffect(this, "soundeffect_mail_task_checkin_get");
        }
        private void OnClickTask(RyEventData eventData)
        {
            // The event data is expected to be the clicked DtoTaskDay.
            DtoTaskDay taskday = eventData.GetEventData<DtoTaskDay>();

            //该签到任务已经完成并且已经领取了
            if (taskday.GetStatus == 1)
            {
                RyAbsFrame.StaticIssueEvent(EventCode.View_CreateFloatTip, "已经领取过奖励了" , null);               
            }
            else if(taskday.IsCompleted ==1) //该签到任务已经完成而且没有领取
            {
                //发送协议告诉服务器领取奖励了
                RyAbsProtocol.Init(McLogicCode.TaskDay_GetTaskReword, taskday).SendProtocol(p =>
                    {
                        p.ErrorCode.Swith(p)
                            .Case(RyErrorCode.Common_Success.Value, ap =>
                            {
                                var udata = p.GetMessage<DtoUserExtend>();
                                // The user data is replaced, and the sound and tip shown, only
                                // when the reply carries a DtoUserExtend. Marking the reward and
                                // refreshing red points happen on every success either way.
                                if (udata != null)
                                {
                                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = udata;
                                    PlaySoundEffect();
                                    this.ExIssueEvent(EventCode.View_CreateFloatTip, "成功领取任务奖励");
                                }
                                RyAbsFrame.GetRyData<AbsTaskData>().GetReward(taskday);
                                GetRedPoint();
                            }).Case(McErrorCode.Task_Already_Get.Value, ap =>
                            {

                                RyAbsFrame.StaticIssueEvent(EventCode.View_CreateFloatTip, "已经领取过奖励了", null);
                            }).Default(null);
                    });
            }
            else  // 现在还无法完成，需要再次完成
            {
                // The dialog shows the remaining count. For example, NeedCompleteCount 5 and
                // CompleteCount 3 gives "2".
                Il8nString format = new Il8nString("请加油，还有{0}次完成任务" ,
                    ( taskday.NeedCompleteCount - taskday.CompleteCount ).ToString());
              
                RyViewDialogInfo dialogInfo =
                    new RyViewDialogInfo(format, null , null, null);
                this.ExIssueEvent(EventCode.View_CreateDialog, dialogInfo);
            }

        }

        /// <summary>
        /// Delegates to the task data, which decides and sends the red-point state. The success
        /// path above calls it after each claim.
        /// </summary>
        public void GetRedPoint()
        {
            RyAbsFrame.GetRyData<AbsTaskData>().SendRedPoint();
        }

        protected override void RegisterCareEvent(){
           
        }

    }
}
