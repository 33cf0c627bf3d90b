/*
 * Fills the inherited billboard lists from the periodic update message. RegisterCareEvent
 * subscribes OnLoopUpdata to Data_LoopUpdate. Each update replaces both lists with those carried
 * by the message, reads the current user's id from AbsUserData, and stores that user's entry from
 * each list as the matching MyPos field.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Frame;
using System;
using System.Collections.Generic;

namespace Implement
{
    public sealed class BillboardDataOnline : AbsBillboardData
    {
        #region 常规属性

        #region 单例模式唯一实例
        /// <summary>
        /// Each thread gets its own lazily created instance.
        /// </summary>
        [ThreadStatic]
        private static BillboardDataOnline m_Instance;
        private BillboardDataOnline() { }
        public static BillboardDataOnline Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    //new一个自己的对象
                    m_Instance = new BillboardDataOnline();
                }
                return m_Instance;
            }
        }
        #endregion

        #endregion

        #region 事件成员

        #endregion

        #region 成员方法
        private void OnLoopUpdata(RyEventData eventData)
        {

            DtoLoopUpdate dtoLoopUpdata = eventData.Data as DtoLoopUpdate;

            world_Billboard_list = dtoLoopUpdata.BillboardWorldSelf.WorldBillboards;
            self_Billboard_list = dtoLoopUpdata.BillboardWorldSelf.SelfBillboards;
            int mmyUid = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Id;

            CheckMyPos(mmyUid, ref world_Billboard_list, ref WorldBillboard_MyPos);
            CheckMyPos(mmyUid, ref self_Billboard_list, ref FriendBillboard_MyPos);

        }

        /// <summary>
        /// Writes the found entry through ref straight into the inherited field passed in, and may
        /// shorten the list passed in.
        /// </summary>
        private void CheckMyPos(int userID, ref List<DtoBillboard> list, ref DtoBillboard myPos)
        {
            int indexPos=list.FindIndex(d => d.UserId== userID);

            myPos = list[indexPos];

            // For example, if the user's entry is first and has Rank -1, myPos keeps that entry
            // while the list drops it, so the list then starts at the next entry. An entry found
            // further down stays in the list.
            if (indexPos == 0&& list[0].Rank==-1)
            {
                list.RemoveAt(0);
            }
                
        }
        
        
        protected override void InitData()
        {

        }

        protected override void RegisterCareEvent()
        {
            EventModule.AddEvent(EventCode.Data_LoopUpdate, OnLoopUpdata, this.ToString());
        }

        #endregion
    }
}
