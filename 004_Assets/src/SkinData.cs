/*
 * Tracks the skin each Mc currently wears, keyed by Mc id. The map is filled from the JSON skin
 * list in the enter-game data, cleared on return to init, and changed locally by SetCurrentSkin.
 * Lookups combine it with McDetailData for Mc ids and with StaticItemData for skin items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Rycommon;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.LocalData;


public class SkinData : RyDataBase
{
    [ThreadStaticAttribute]
    private static SkinData _instance;

    private Dictionary<int, int> CurrentSkinDic = new Dictionary<int, int>();

    public static SkinData Instance
    {
        get { return _instance ?? (_instance = new SkinData()); }
    }

    private SkinData()
    {
    }

    protected override void InitData()
    {
        
    }

    protected override void RegisterCareEvent()
    {
        EventModule.ExWatchEvent(EventCode.Data_EnterGameCompleted, OnEnterGame);
        EventModule.ExWatchEvent(RyEventCode.App_ReturnInit, OnReturnInit);
    }

    private void OnEnterGame(RyEventData eventData)
    {
        DtoEnterGame dto = eventData.Data as DtoEnterGame;
        SaveOwnListToDic(dto.CurrentSkinList);
    }

    private void McDataToDic()
    {
        
    }

    private void OnReturnInit(RyEventData eventData)
    {
        CurrentSkinDic.Clear();
    }

    private void SaveOwnListToDic(string json)
    {
        // Empty input, or a parsed list with no entries, leaves the map untouched. Otherwise
        // listed Mc ids are overwritten or added, and unlisted ones are kept.
        if(json.IsNullOrEmpty()) return;
        var dto = McUsing.FromJson<DtoS_UserCurrentMcSkin>(json);
        if(dto==null||dto.CurrentSkinList.Count==0) return;
        dto.CurrentSkinList.ForEach(s =>
        {
            if (CurrentSkinDic.ContainsKey(s.McId))
            {
                CurrentSkinDic[s.McId] = s.CurrentSkinId;
            }
            else
            {
                CurrentSkinDic.Add(s.McId,s.CurrentSkinId);
            }
        });
    }

    public bool isCurrentSkin(InvisibleItem_Skin skin)
    {
        // A skin's id is its ItemExtra read as an integer. An Mc with no recorded choice falls
        // back to McUsing.isSkinOriginal.
        int id = Convert.ToInt32(skin.ItemTable.ItemExtra);
        if (CurrentSkinDic.ContainsKey(skin.McID))
            return CurrentSkinDic[skin.McID] == id;
        else
            return McUsing.isSkinOriginal(skin);
    }

    public InvisibleItem_Skin GetCurrentSkin(string mcName)
    {
        int u4llId = RyAbsFrame.GetRyData<McDetailData>().GetMcID(mcName);
        // Without a recorded skin, the default id is (Mc id - 1) * 100, so Mc id 3 gives 200. The
        // search returns null if no item has that ItemExtra.
        int cerrectSkinID = CurrentSkinDic.ContainsKey(u4llId) ?CurrentSkinDic[u4llId] :(u4llId-1)*100;
        
        List<InvisibleItem_Skin> Skins = RyAbsFrame.GetRyData<StaticItemData>().InvisibleItemSkinList;

        InvisibleItem_Skin returnS = Skins.Find(inS => Convert.ToInt32(inS.ItemTable.ItemExtra) == cerrectSkinID);
        return returnS;
    }

    public List<InvisibleItem_Skin> AllCurrentSkinItemID
    {
        get {
            // Returns null when nothing is recorded. Otherwise it returns one entry per Mc,
            // matched by comparing ItemExtra text with the skin id written as text, with null
            // where no item matches.
            if (CurrentSkinDic.Count == 0) return null;
            StaticItemData data = RyAbsFrame.GetRyData<StaticItemData>();
            return CurrentSkinDic.Values.ToList().Select(skinid =>
            {
                return data.InvisibleItemSkinList.Find(item=>item.ItemTable.ItemExtra.Equals(skinid.ToString()));
            }).ToList();
        }
    }

    public void SetCurrentSkin(InvisibleItem_Skin skin)
    {
        int id = Convert.ToInt32(skin.ItemTable.ItemExtra);
        if (CurrentSkinDic.ContainsKey(skin.McID))
            CurrentSkinDic[skin.McID] = id;
        else
            CurrentSkinDic.Add(skin.McID,id);
    }
}
