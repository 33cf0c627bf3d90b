/*
 * Per-thread singleton for daily task records that offers a lookup by task id over its stored
 * list. Its init and event-registration overrides are empty.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.Manager;

namespace Implement
{
    public sealed class StaticTaskDay : RyDataBase
    {
        /// <summary>
        /// Thread-static, so each thread lazily builds its own instance through Instance.
        /// </summary>
        [ThreadStaticAttribute]
        private static StaticTaskDay instance;
        private List<DtoNomalTaskDay> allDtoStaticTaskDays;

        public static StaticTaskDay Instance
        {
            get { return instance ?? (instance = new StaticTaskDay()); }
        }

        private StaticTaskDay()
        {
        }

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
        }

        /// <summary>
        /// 数据模块接受每日任务
        /// </summary>
        /// <param name="eventData"></param>
        private void ReceiveStaticTaskDay(RyEventData eventData)
        {
 
        }

        public DtoNomalTaskDay GetMessageStaticTaskDay(int taskId)
        {
            // List.Find returns the first record whose Id equals taskId, or null when no record
            // matches.
            DtoNomalTaskDay dtoNomal = allDtoStaticTaskDays.Find(t => t.Id == taskId);
            return dtoNomal;
        }
    }
}
