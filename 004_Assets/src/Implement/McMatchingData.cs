/*
 * Caches, per cube name, the list of other players' results for the same cube, and fetches their
 * custom head images. SaveData overwrites the entry for a name. GetHead asks the head manager for
 * the images and, once they arrive, stores them and issues Data_GetThridHeadSuccess.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.Manager;
using Rycommon;

namespace Implement
{
    /// <summary>
    /// 匹配区（同魔方的其他玩家成绩）数据，按魔方名缓存 Pass_ReqMateData 与过关结果中的 MateList
    /// </summary>
    public sealed class McMatchingData : RyDataBase
    {
        [ThreadStatic]
        private static McMatchingData _instance;

        private McMatchingData() { }

        public static McMatchingData Instance
        {
            get { return _instance ?? (_instance = new McMatchingData()); }
        }

        private readonly Dictionary<string, List<DtoResp_Mate>> mateDic = new Dictionary<string, List<DtoResp_Mate>>();

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
        }

        public void SaveData(List<DtoResp_Mate> mateList, string mcName)
        {
            // Null is stored as an empty list, so GetDataByMcName returns null only for a name
            // never saved.
            mateDic[mcName] = mateList ?? new List<DtoResp_Mate>();
        }

        /// <summary>
        /// 魔方的匹配数据，没有则为 null
        /// </summary>
        public List<DtoResp_Mate> GetDataByMcName(string mcName)
        {
            List<DtoResp_Mate> list;
            return mateDic.TryGetValue(mcName, out list) ? list : null;
        }

        /// <summary>
        /// 下载匹配玩家的自定义头像，完成后发出 Data_GetThridHeadSuccess
        /// </summary>
        public void GetHead(List<DtoResp_Mate> mateList)
        {
            List<RyCustomHeadManager.Request_CustomHeadInfo> headList = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            mateList.ForEach(mate =>
            {
                // Players without a head hash are left out of the request.
                if (!mate.ThirdHeadMd5.IsNullOrEmpty())
                {
                    headList.AddNoRepeat(mate.UserId, mate.ThirdHeadMd5);
                }
            });
            // With nothing to fetch, no request is sent and the success event is not issued.
            if (headList.Count == 0)
            {
                return;
            }
            // The images arrive in a callback, possibly after GetHead has returned.
            RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(headList, list =>
            {
                RyAbsFrame.GetRyData<McThridHeadData>().SaveThridHead(list);
                RyAbsFrame.StaticIssueEvent(EventCode.Data_GetThridHeadSuccess);
            });
        }
    }
}
