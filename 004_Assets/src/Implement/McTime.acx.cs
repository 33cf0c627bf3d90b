/*
 * Holds the shop exchange records for the session and builds copies of reward icons. The
 * enter-game event replaces the record list, and shop-goods requests are answered with that list.
 * SaveCloneRoot must run before any RequestClone call: it indexes the children of three template
 * roots by name and hides the roots. RequestClone then picks a map by a substring of the requested
 * name and instantiates a copy under a given parent.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Extend;
using UnityEngine;

namespace Implement
{
    public sealed class StaticShopData : RyDataBase
    {
        [ThreadStaticAttribute]
        private static StaticShopData _instance;
        static StaticShopData()
        {
        }
        /// <summary>
        /// Starts empty and is replaced as a whole, not merged, each time the enter-game event
        /// arrives.
        /// </summary>
        private List<DtoExchangeRecord> dtoParitiese_list = new List<DtoExchangeRecord>();
        private Dictionary<string, GameObject> GoldCloneDic = new Dictionary<string, GameObject>();
        private Dictionary<string, GameObject> IntellectCloneDic = new Dictionary<string, GameObject>();
        private Dictionary<string, GameObject> StaminaCloneDic = new Dictionary<string, GameObject>();
        private StaticShopData()
        {
        }
        public static StaticShopData Instance
        {
            get
            {
                return _instance ?? (_instance = new StaticShopData());
            }
        }
        private void GetParitieseList(RyEventData eventData)
        {
            RyDebuger.LogWarning("获取商城兑换数据");
            DtoEnterGame dtoEnterGame = eventData.GetEventData<DtoEnterGame>();
            dtoParitiese_list = dtoEnterGame.DtoExchangeRecordList;
        }
        /// <summary>
        /// Adds every direct child of root under its name. When two children share a name, the
        /// first one in sibling order is kept.
        /// </summary>
        private void MakeDic(Transform root, ref Dictionary<string, GameObject> dic)
        {
            int childCount = root.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = root.GetChild(i);
                if (!dic.ContainsKey(child.name))
                {
                    dic.Add(child.name, child.gameObject);
                }
            }
        }
        public string GetShopDesc(int id)
        {
            DtoExchangeRecord dtoExchangeRecord = dtoParitiese_list.Find(delegate (DtoExchangeRecord dto)
            {
                return dto.Id == id;
            });
            return GetShopDesc(dtoExchangeRecord);
        }
        public string GetShopDesc(DtoExchangeRecord single)
        {
            // Builds the count suffix first, then prepends a localized label chosen by exchange
            // type; for example, TargetCount 50 with IntellectToGold gives that label followed by
            // " x50". Enum.Parse throws if the stored text names no ExchangeType member, and a
            // type with no case leaves only the suffix. The three stamina-target cases share one
            // key, as do the two intellect-target cases.
            string text = " x" + single.TargetCount;
            switch ((ExchangeType)Enum.Parse(typeof(ExchangeType), single.ExchangeType))
            {
                case ExchangeType.IntellectToGold:
                    text = McUsing.GetIl8N("\u91d1\u5e01", new string[0]) + text;
                    break;
                case ExchangeType.IntellectToStamina:
                    text = McUsing.GetIl8N("\u4f53\u529b", new string[0]) + text;
                    break;
                case ExchangeType.UsdToIntellect:
                    text = McUsing.GetIl8N("\u667a\u529b", new string[0]) + text;
                    break;
                case ExchangeType.RmbToStamina:
                    text = McUsing.GetIl8N("\u4f53\u529b", new string[0]) + text;
                    break;
                case ExchangeType.RmbToIntellect:
                    text = McUsing.GetIl8N("\u667a\u529b", new string[0]) + text;
                    break;
                case ExchangeType.UsdToStamina:
                    text = McUsing.GetIl8N("\u4f53\u529b", new string[0]) + text;
                    break;
            }
            return text;
        }
        public List<DtoExchangeRecord> GetExchangeList
        {
            get
            {
                // Returns the stored list itself, so a caller that changes it changes the shop
                // data directly.
                return dtoParitiese_list;
            }
        }
        public void SaveCloneRoot(Transform goldRoot, Transform intellectRoot, Transform staminaRoot)
        {
            // The maps are cleared only when all three already hold entries. If any map is empty,
            // new children are added to what is there, and names already present keep their old
            // objects.
            if (GoldCloneDic.Count != 0 && IntellectCloneDic.Count != 0 && StaminaCloneDic.Count != 0)
            {
                GoldCloneDic.Clear();
                IntellectCloneDic.Clear();
                StaminaCloneDic.Clear();
            }
            MakeDic(goldRoot, ref GoldCloneDic);
            MakeDic(intellectRoot, ref IntellectCloneDic);
            MakeDic(staminaRoot, ref StaminaCloneDic);
            goldRoot.gameObject.SetActive(false);
            intellectRoot.gameObject.SetActive(false);
            staminaRoot.gameObject.SetActive(false);
        }
        public GameObject RequestCloneGold(Transform cellRoot, Vector3 pos, string name)
        {
            if (GoldCloneDic.ContainsKey(name))
            {
                return CloneGameObj(GoldCloneDic[name], cellRoot, pos);
            }
            return null;
        }
        public GameObject RequestCloneIntellect(Transform cellRoot, Vector3 pos, string name)
        {
            if (IntellectCloneDic.ContainsKey(name))
            {
                return CloneGameObj(IntellectCloneDic[name], cellRoot, pos);
            }
            return null;
        }
        public GameObject RequestCloneStamina(Transform cellRoot, Vector3 pos, string name)
        {
            if (StaminaCloneDic.ContainsKey(name))
            {
                return CloneGameObj(StaminaCloneDic[name], cellRoot, pos);
            }
            return null;
        }
        public GameObject RequestClone(Transform cellRoot, Vector3 pos, string name)
        {
            // Checks run in the order gold, intellect, stamina, using case-sensitive substring
            // matching, so a name such as gold_intellect_1 goes to the gold map. A matched kind
            // whose map lacks the exact name returns null. A name containing none of the three
            // throws.
            if (name.Contains("gold"))
            {
                return RequestCloneGold(cellRoot, pos, name);
            }
            if (name.Contains("intellect"))
            {
                return RequestCloneIntellect(cellRoot, pos, name);
            }
            if (name.Contains("stamina"))
            {
                return RequestCloneStamina(cellRoot, pos, name);
            }
            throw new Exception(string.Format("请求错误，请求克隆的名字为：{0}", name));
        }
        private GameObject CloneGameObj(GameObject oriRoot, Transform cellRoot, Vector3 pos)
        {
            // Parenting the copy to cellRoot, then setting its local position and unit scale,
            // places it relative to the cell. SetActive(true) makes it visible even though the
            // template roots were hidden.
            GameObject gameObject = UnityEngine.Object.Instantiate(oriRoot, cellRoot);
            gameObject.transform.localPosition = pos;
            gameObject.gameObject.SetActive(true);
            gameObject.transform.localScale = Vector3.one;
            return gameObject;
        }
        protected override void InitData()
        {
        }
        protected override void RegisterCareEvent()
        {
            EventModule.AddEvent((RyEventCode)EventCode.Data_EnterGameCompleted, GetParitieseList, ToString());
            // Answers each shop-goods request by passing the current record list to the request's
            // callback.
            RyUnityExtend.ExWatchEvent(this, EventCode.Data_GetShopGoods, delegate (RyEventData data)
            {
                data.RyEventCallback(dtoParitiese_list);
            });
        }
    }
}
