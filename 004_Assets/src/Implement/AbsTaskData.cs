/*
 * Keeps the cached daily task list and registers one task-data implementation with the frame.
 * SetToFrame picks the online or offline singleton from the runtime config, and GetReward marks a
 * cached task as claimed.
 */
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

namespace Implement
{
    public abstract class AbsTaskData : RyDataBase
    {
        static AbsTaskData()
        {
        }

        public static void SetToFrame()
        {
            // Returning early stops repeated calls from replacing the registered instance.
            if (RyAbsFrame.IsSetData<AbsTaskData>()) return;

            AbsTaskData data = null;
            // The online singleton is the default; the offline one is used only when the config
            // flags an offline test.
            if (!U3dRunTimeConfiger.Instance.RtConfig.IsOffLineTest)
            {
                data = TaskDataOnline.Instance;
            }
            else
            {
                data = TaskDataOffline.Instance;
            }
            RyAbsFrame.SetRyData(data);
        }

        public List<DtoTaskDay> dtoTaskDays_list = new List<DtoTaskDay>();
        public List<int> StopedEnum_list = new List<int>();
        protected AbsTaskData() { }

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="dtoTaskDay"></param>
        public void GetReward(DtoTaskDay dtoTaskDay)
        {
            // Find takes the first entry with a matching TaskId, so an unknown id changes nothing.
            var source = dtoTaskDays_list.Find(d => d.TaskId == dtoTaskDay.TaskId);
            if (source != null)
                source.GetStatus = 1;
        }

        public void SendRedPoint()
        {
            int count = 0;
            dtoTaskDays_list.ForEach(d =>
            {
                // A task is counted when it is completed but not yet claimed; GetReward's
                // GetStatus of 1 removes it from this count.
                if (d.IsCompleted == 1 && d.GetStatus == 0)
                    count++;
            });
        }

        public void UpdateLocalTaskDayList(DtoTaskDay DtoTaskDay)
        {

        }
    }
}
