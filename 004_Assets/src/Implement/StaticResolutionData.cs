/*
 * Caches every row of the local resolution table at init. It answers the Data_GetResolution event
 * by passing that list back through the event's callback, so other modules can read it without a
 * direct reference.
 */
using System;
using System.Collections.Generic;
using Velmelor.Data;
using Velmelor.LocalData;
using Velmelor.Extend;
using Rycommon.Event;
using Rycommon.LocalData;

namespace Implement
{
    /// <summary>
    /// 分解数据表。包含多种类型 分解物。如：道具，装备
    /// </summary>
    public sealed class StaticResolutionData : RyDataBase
    {

        [ThreadStatic]
        private static StaticResolutionData _instance;

        private StaticResolutionData() { }

        public static StaticResolutionData Instance
        {
            get
            {
                return _instance ?? (_instance = new StaticResolutionData());
            }
        }



        /// <summary>
        ///  从本地获取 所有 分解数据
        /// </summary>
        private List<LD_ResolutionTable> allResolutionDatas;


        protected override void InitData()
        {
            allResolutionDatas = RyLocalDataWrapper<LD_ResolutionTable>.AllData;
        }

        protected override void RegisterCareEvent()
        {
            // The lambda reads the field when the event fires, not at registration, so it returns
            // whatever InitData last stored.
            this.ExWatchEvent(RyEventCode.Data_GetResolution, 
                (data)=> data.RyEventCallback(allResolutionDatas));
        }





    }






}
