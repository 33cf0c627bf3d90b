/*
 * Keeps the cube parts table loaded from local data and looks up one cube's entry by name. The
 * instance is per thread and built on first access, and InitData must fill the list before
 * GenSinglePart is called.
 */
using System;
using System.Collections.Generic;
using Velmelor.Data;
using Velmelor.LocalData;

namespace Implement.Data.McAllPartsData
{
    /// <summary>
    /// 魔方零件表数据（LD_McAllPartsTable）
    /// </summary>
    public sealed class McAllPartsData : RyDataBase
    {
        [ThreadStatic]
        private static McAllPartsData _instance;

        private McAllPartsData() { }

        public static McAllPartsData Instance
        {
            get { return _instance ?? (_instance = new McAllPartsData()); }
        }

        private List<LD_McAllPartsTable> allParts;

        protected override void InitData()
        {
            allParts = RyLocalDataWrapper<LD_McAllPartsTable>.AllData;
        }

        protected override void RegisterCareEvent()
        {
        }

        /// <summary>
        /// 取得某个魔方的零件表，没有则为 null
        /// </summary>
        public LD_McAllPartsTable GenSinglePart(string mcName)
        {
            // Case-sensitive match; the first matching entry wins.
            return allParts.Find(part => part.McName.Equals(mcName));
        }
    }
}
