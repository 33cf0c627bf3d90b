/*
 * Builds a two-level lookup of localized tip text from the local tips table. Rows are grouped by
 * their Mc column into one WrongControlTip each, and each of those maps a row Key to a description
 * parsed from JSON. The grouping happens in RegisterCareEvent, so TryGetTip returns only empty
 * strings until the base class has called it. A lookup on an unknown group or key falls through to
 * string.Empty rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Data;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Event;
using Velmelor.LocalData;
using Rycommon.Debug;
using Velmelor.Extend;


namespace Implement
{
    /// <summary>
    /// 分离对应 任务数据提示表（静态数据）
    /// </summary>
    public sealed class McWrongControlTipsData : RyDataBase
    {
        /// <summary>
        /// ThreadStatic means each thread lazily creates and keeps its own instance, so a thread
        /// other than the first one to use Instance builds a separate object with its own
        /// dictionary.
        /// </summary>
        [ThreadStatic]
        private static McWrongControlTipsData _instance;

        public static McWrongControlTipsData Instance {
            get {
                return _instance ?? (_instance = new McWrongControlTipsData());
            }
        }
      
        Dictionary<string, WrongControlTip> McControlTipsDic = new Dictionary<string, WrongControlTip>();

        private McWrongControlTipsData()
        {

        }

        protected override void RegisterCareEvent()
        {
            var alldata = RyLocalDataWrapper<LD_McWrongControlTipsTable>.AllData;
            // GroupBy merges rows with equal Mc values, so this ToDictionary never meets a
            // duplicate key; the inner ToDictionary in WrongControlTip throws if one group holds
            // two rows with the same Key.
            Dictionary<string, List<LD_McWrongControlTipsTable>> dict = alldata.GroupBy(sd => sd.Mc).ToDictionary(g => g.Key, g => g.ToList());
            // The whole map is replaced rather than merged, so a repeated call rebuilds it from
            // the current table data.
            McControlTipsDic = dict.ToDictionary(kvp => kvp.Key, kvp => new WrongControlTip(kvp.Key, kvp.Value));
        }

        protected override void InitData()
        {
           
            
        }


        /// <summary>
        /// 从 任务描述表 获取相应 提示内容，不存在则返回 string.empty
        /// </summary>
        /// <param name="mcName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string TryGetTip(string mcName, string key)
        {
            if (McControlTipsDic.ContainsKey(mcName))
                return McControlTipsDic[mcName].TryGetTip(key);
            return string.Empty;
        }







        #region   -----------   类定义   -----------



        private class WrongControlTip
        {
            public string McName;

            Dictionary<string, SelfFixedIl8nNodeList> DescDic;

            public WrongControlTip(string mcName, List<LD_McWrongControlTipsTable> list)
            {
                McName = mcName;
                // Each TipsDesc string is parsed from JSON once, here at construction, and later
                // lookups only read the parsed list.
                DescDic = list.ToDictionary(item => item.Key, item => new SelfFixedIl8nNodeList(item.TipsDesc));
            }

            public string TryGetTip(string key)
            {
                if (DescDic.ContainsKey(key))
                    return DescDic[key].TryGetString();
                return string.Empty;
            }
        }



        private class SelfFixedIl8nNodeList
        {
            /// <summary>
            /// 《三 同一条服务器数据如果在 iOS端不为空，且 Android端为空，切换到安卓端，当前版本由于解析成此类型 Il8nDatNodeList 将导致报错》
            /// </summary>
            JustForIphone.DtoIl8nDatNodeList IosList;

            /// <summary>
            /// 《一 安卓端不支持上方 IoSList 类型》
            /// </summary>
            DtoIl8nDatNodeList NormalList;

            public SelfFixedIl8nNodeList(string desc)
            {
                SaveForNormal(desc);
            }

            private void SaveForIOS(string s)
            {
                IosList = s.FromJson<JustForIphone.DtoIl8nDatNodeList>();
            }

            private void SaveForNormal(string s)
            {
                NormalList = s.FromJson<DtoIl8nDatNodeList>();
            }

            public string TryGetString()
            {
                return NormalList.TryGetContent();
            }

        }
        #endregion

    }
}
