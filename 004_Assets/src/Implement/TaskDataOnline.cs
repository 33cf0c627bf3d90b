/*
 * Keeps the daily task list for online play and fills it from two paths. Every loop-update
 * broadcast replaces the list and refreshes the red-point marker. A Data_RequestTaskDay event
 * fetches the full record from the server and hands it back through the requester's callback.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.Net;
using UnityEngine;
using Rycommon;
using Rycommon.Debug;
using Share_mc.Protocol;
using Rycommon.Event;
using Rycommon.BaseType.InheritEnum;

namespace Implement
{
    public sealed class TaskDataOnline : AbsTaskData
    {
        /// <summary>
        /// ThreadStatic means each thread builds and sees its own instance.
        /// </summary>
        [ThreadStatic]
        private static TaskDataOnline m_Instance;

        static TaskDataOnline()
        {
        }
        private TaskDataOnline()
        {
        }

        public static TaskDataOnline Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new TaskDataOnline();
                }
                return m_Instance;
            }
        }

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
            EventModule.AddEvent(EventCode.Data_RequestTaskDay, RequestTaskDayData, ToString());

            RyAbsFrame.StaticWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdata);
        }



        private void OnLoopUpdata(RyEventData eventData)
        {
            var data = eventData.Data as DtoLoopUpdate;
            // Payloads that are not a DtoLoopUpdate are ignored, leaving the current list and red
            // point as they were.
            if (data == null) return;

            var list = data.TaskDayData;
            dtoTaskDays_list = list;
            SendRedPoint();
        }

        private void RequestTaskDayData(RyEventData eventData)
        {
            RyDebuger.LogError(string.Format("【{0}】点击task发送获取task数据协议", DateTime.Now));
            var tempProtocol = RyAbsProtocol.Init(McLogicCode.TaskDay_AllRecord);
            tempProtocol.SendProtocol(protocol =>
            {
                // On any error code the list stays unchanged and the requester's callback is never
                // invoked, so the caller gets no reply.
                if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    dtoTaskDays_list = protocol.GetMessage<List<DtoTaskDay>>();
                    eventData.RyEventCallback.Invoke(dtoTaskDays_list);
                }
            });
        }
    }
}
