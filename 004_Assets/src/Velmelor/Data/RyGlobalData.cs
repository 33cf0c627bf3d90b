/*
 * Provides a global data object that holds no data of its own yet; SetToFrame creates it lazily,
 * initialises it and registers it with the frame on the first call.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.LocalData;

namespace Velmelor.Data
{
    public class RyGlobalData : RyDataBase
    {
        /// <summary>
        /// ThreadStatic gives each thread its own field, so a thread that has not read Instance
        /// before gets a new object.
        /// </summary>
        [ThreadStatic]
        private static RyGlobalData _instance;

        protected RyGlobalData()
        {
        }

        private static RyGlobalData Instance
        {
            get { return _instance ?? (_instance = new RyGlobalData()); }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetData<RyGlobalData>())
            {
                var instance = Instance;
                instance.Init();
                RyAbsFrame.SetRyData<RyGlobalData>(instance);
            }
            else
            {
                // Reading Instance here creates an object on a thread that has none yet, only to
                // produce the log text.
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }

        public bool IsExecuteLogin { get; protected set; }

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
        }

    }
}
