/*
 * Applies skins to the loaded model and answers which asset, texture or material a chosen skin
 * needs. RegisterCareEvent first builds SkinExtraLocalDic from local item data, and most later
 * lookups read it. OnMcLoadComplete stores the level info, collects the renderers that take skins
 * into SkinGoList, and calls InitCurrentSkin. InitCurrentSkin then calls SetAllMaterials, which
 * builds a material from a per-model mother material cached in SkinMumMaterialDic. ChoseSkin and
 * SetSkinForCustomFormula first go through ItemManager's ClickInBag and apply the skin only in its
 * callback. The CheckIf methods swap level-select names, play paths and select-screen prefabs for
 * skins that change the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Dorvilio.Socket;
using Newtonsoft.Json;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Frame;
using Share_mc;
using Share_mc.Protocol;
using UnityEngine;
using Object = UnityEngine.Object;
using Rycommon;
using Velmelor.Manager;
using Velmelor.Extend;
using Velmelor.LocalData;
using Velmelor.Timer;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Enum;

namespace Implement
{
    public class McSkinManager : RyAbsManager
    {
        #region 单例构造
        /// <summary>
        /// With ThreadStatic, each thread that reads Instance lazily creates its own manager.
        /// </summary>
        [ThreadStatic]
        private static McSkinManager instance;

        private McSkinManager() { }

        public static McSkinManager Instance
        {
            get
            {
                return instance ?? (instance = new McSkinManager());
            }
        }

        /// <summary>
        /// Init and registration happen only on the first call while the manager is not yet set in
        /// the frame; later calls only log.
        /// </summary>
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetManager<McSkinManager>())
            {
                McSkinManager manager = Instance;
                manager.Init();
                RyAbsFrame.SetRyManager(manager);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }

        /// <summary>
        /// Renderer objects that receive the skin material; OnMcLoadComplete replaces the list on
        /// every level load.
        /// </summary>
        List<GameObject> SkinGoList = new List<GameObject>();
        private string CurrentMcName;
        private InvisibleItem_Skin CurrentSkin;

        /// <summary>
        /// 当皮肤切换
        /// </summary>
        private Action ChangeSkinNoOriginal;
        /// <summary>
        /// 当皮肤切换（选择原装默认无皮肤时）
        /// </summary>
        private Action ChangeSkinOriginal;

        /// <summary>
        /// Mother materials cached by model name, so each one is loaded from Resources at most
        /// once.
        /// </summary>
        Dictionary<string, Material> SkinMumMaterialDic = new Dictionary<string, Material>();
        const string SKIN_MUM_MATERIAL_PATH = "Model/rebuild/SkinMumMaterial/";

        public Dictionary<int, SkinItem_LocalExtraData> SkinExtraLocalDic = new Dictionary<int, SkinItem_LocalExtraData>();

        #region 处理动态骨骼材质逻辑
        /// <summary>
        /// The free view is read through McRotateManager on every access, not stored here.
        /// </summary>
        private IMcFreeView iMcFreeView { get { return mcRotateManager.iMcFreeView; } }

        private bool isSkinDataChange;
        /// <summary>
        /// Gives -1 when no skin is set, otherwise the skin item's table ID.
        /// </summary>
        public int GetCurrentSkinItemID
        {
            get
            {
                return this.CurrentSkin == null ? -1 : CurrentSkin.ItemTable.ID;
            }
        }

        private Implement.Mc.AbsBaseClass.McRotateManager _mcRotateManager;
        /// <summary>
        /// Fetched from the frame on first use and cached, so McRotateManager must be registered
        /// before any member that uses it runs.
        /// </summary>
        private Implement.Mc.AbsBaseClass.McRotateManager mcRotateManager
        {
            get
            {
                return _mcRotateManager ?? (_mcRotateManager = RyAbsFrame.GetRyManager<Implement.Mc.AbsBaseClass.McRotateManager>());
            }
        }

        public void SetOriSkinAction(Action action)
        {
            this.ChangeSkinOriginal = action;
        }

        /// <summary>
        /// True only for a skin that is set, not the original, and present in SkinExtraLocalDic
        /// with IsNeedStrictFinishJudge set; every other case gives false.
        /// </summary>
        public bool isCurrentSkinStrictJudge
        {
            get
            {
                if (this.CurrentSkin == null || McUsing.isSkinOriginal(CurrentSkin)) { return false; }
                if (SkinExtraLocalDic.ContainsKey(CurrentSkin.ItemTable.ID))
                {
                    return SkinExtraLocalDic[CurrentSkin.ItemTable.ID].IsNeedStrictFinishJudge;
                }
                return false;
            }
        }

        public void SetNoOriSkinAction(Action action)
        {
            this.ChangeSkinNoOriginal = action;
        }

        McLevelDataInfo mcLevelDataInfo;
        bool isNeedToCheckUnactive;
        protected override void RegisterCareEvent()
        {
            // Keeps only rows whose ItemID divided by 10000000 equals 5, so 51234567 is kept and
            // 41234567 is not, then parses each row's LocalExtraData JSON keyed by ItemID;
            // duplicate ItemIDs would make ToDictionary throw.
            SkinExtraLocalDic = RyLocalDataWrapper<LD_ItemLocalExtraDataTable>.AllData.Where(k => k.ItemID / 10000000 == 5).ToDictionary(k => k.ItemID, k => McUsing.FromJson<SkinItem_LocalExtraData>(k.LocalExtraData));

        }

        #region 切换皮肤的逻辑（供皮肤墙调用）
        /// <summary>
        /// Only records the skin; it does not repaint, so callers must run SetAllMaterials
        /// afterwards, as ChoseSkin does.
        /// </summary>
        public void OnAbleToChooseSkin(InvisibleItem_Skin skin)
        {
            SetCurrentSkin(skin);
        }

        /// <summary>
        /// The skin's item must exist in ItemDic or the indexer throws; the skin is stored,
        /// materials rebuilt and callback run only inside ClickInBag's third callback.
        /// </summary>
        public void ChoseSkin(InvisibleItem_Skin skin, Action callback = null)
        {
            RyAbsFrame.GetRyManager<ItemManager>().ItemDic[skin.ItemTable.ID].ClickInBag(null, null, () =>
            {
                OnAbleToChooseSkin(skin);
                SetAllMaterials();
                callback?.Invoke();
            });
        }

        #endregion

        #region 关卡加载完成，获取皮肤Part的逻辑

        public void OnMcLoadComplete(McLevelDataInfo mcLevel, IMcFreeView imFView)
        {
            // Level info is stored before the custom-formula early return, because SetAllMaterials
            // and CheckIsUnActive read it later.
            mcLevelDataInfo = mcLevel;
            SkinGoList.Clear();
            CurrentMcName = mcLevel.McAssetName;
            // While the custom formula manager is open, SkinGoList stays empty and no skin is
            // applied here.
            if (McCustomFormulaManager.Instance.isOpen) { return; }
            SkinGoList = GetThisMcSkinPart(mcLevelDataInfo.McAssetName);
            InitCurrentSkin();
        }

        /// <summary>
        /// Collects parts only when the table's SkinPart is "NULL" and OtherFacePart is not: "CUBE"
        /// reads the free view's "CubeSeries" entry, "Triangle" or "McName" reads the entry keyed
        /// by mcName, any other value takes every face part from McRotateManager, and all other
        /// cases give an empty list.
        /// </summary>
        List<GameObject> GetThisMcSkinPart(string mcName)
        {
            List<GameObject> go_list = new List<GameObject>();
            LD_McAllPartsTable part_table = RyAbsFrame.GetRyData<Implement.Data.McAllPartsData.McAllPartsData>().GenSinglePart(mcName);
            if (part_table.SkinPart == "NULL")
            {
                if (part_table.OtherFacePart == "NULL") { }
                else
                {
                    if (part_table.OtherFacePart == "CUBE")
                    {
                        // The stored entry must be a List<GameObject>; otherwise the as-cast
                        // yields null and AddRange throws.
                        go_list.AddRange(iMcFreeView.TryGetData("CubeSeries") as List<GameObject>);
                    }
                    else if (part_table.OtherFacePart == "Triangle" || part_table.OtherFacePart == "McName")
                    {
                        go_list.AddRange(iMcFreeView.TryGetData(mcName) as List<GameObject>);
                    }
                    else
                    {
                        go_list.AddRange(mcRotateManager.facePartDictionary.Values.ToList());
                    }
                }
            }
            else { }
            return go_list;
        }

        /// <summary>
        /// Runs at the end of every SetAllMaterials, so a classic level's corner paint and hidden
        /// outside panels are applied over whatever skin material was just set.
        /// </summary>
        void CheckIsUnActive()
        {
            if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
            {
                var table = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetSingleClassicTable(mcLevelDataInfo.McAssetName, mcLevelDataInfo.LevelIndex);
                // A ClassicPaint of "NULL" means the level has no paint data, so the skin stays as
                // applied.
                if (!table.ClassicPaint.Equals("NULL"))
                {
                    var cmlist = UnityEngine.JsonUtility.FromJson<McUsing.CMList>(table.ClassicPaint);
                    iMcFreeView.PaintAllCorner(cmlist.CornerMateralses);
                    iMcFreeView.ClassicUnActiveOutSidePanel(cmlist, SkinGoList);
                    isNeedToCheckUnactive = true;
                }
            }
        }


        #endregion

        #region 切换皮肤处理材质逻辑
        public void InitCurrentSkin(InvisibleItem_Skin skin = null)
        {
            // With no argument, the skin stored in SkinData for the current model is used.
            CurrentSkin = skin ?? RyAbsFrame.GetRyData<SkinData>().GetCurrentSkin(CurrentMcName);
            SetAllMaterials();
        }

        private void SetCurrentSkin(InvisibleItem_Skin skin)
        {
            this.CurrentSkin = skin;
            // Also stores the choice in SkinData, so a later InitCurrentSkin() without an argument
            // restores it.
            RyAbsFrame.GetRyData<SkinData>().SetCurrentSkin(skin);
        }

        private Material GetMumMaterial(string mcName)
        {
            if (SkinMumMaterialDic.ContainsKey(mcName))
            {
                return SkinMumMaterialDic[mcName];
            }
            // For a model named "abc" this loads "Model/rebuild/SkinMumMaterial/abc/abc"; the
            // result is cached even when the load returns null.
            Material temp = Resources.Load<Material>(SKIN_MUM_MATERIAL_PATH + mcName + "/" + mcName);
            SkinMumMaterialDic.Add(mcName, temp);
            return temp;
        }

        /// <summary>
        /// Publishes the preview texture first, then either restores the original materials or
        /// applies the skin material. It always ends with the classic paint check.
        /// </summary>
        private void SetAllMaterials()
        {
            bool isClashChange = false;
            var tempTexture = GetCurrentSkinTexture(false);
            this.ExIssueEvent(EventCode.View_PlayClassicChooseSkinChangeTargetTexture, tempTexture);
            // A model-changing skin whose extra data has IsNeedRePaint false is treated below like
            // the original skin, because the model itself carries its look.
            if (CurrentSkin != null && SkinExtraLocalDic.ContainsKey(this.CurrentSkin.ItemTable.ID) && SkinExtraLocalDic[CurrentSkin.ItemTable.ID].isChangeModel)
            {
                var sotemp = SkinExtraLocalDic[CurrentSkin.ItemTable.ID];
                if (!sotemp.IsNeedRePaint)
                {
                    isClashChange = true;
                    RyDebuger.LogError("原装的变换模型但是不用涂色");
                    string tempMcName = CheckIfMcPlay(this.mcRotateManager.McRoot.name);
                }
            }

            if (CurrentSkin == null || McUsing.isSkinOriginal(CurrentSkin) || isClashChange)
            {
                mcRotateManager.BackOriangleMaterials();
                if (ChangeSkinOriginal != null)
                {
                    ChangeSkinOriginal();
                }
            }
            else
            {
                bool isMumMax = false;
                // On classic levels the skin material goes on only at the model's highest level
                // index; every other level type always gets it.
                if (mcLevelDataInfo.LevelType == PassLevelType.Classisc)
                {
                    int maxLevelIndex = RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcLevelDataInfo.McAssetName);
                    if (maxLevelIndex == mcLevelDataInfo.LevelIndex)
                    {
                        isMumMax = true;
                    }
                }
                else
                {
                    isMumMax = true;
                }

                if (isMumMax)
                {
                    if (ChangeSkinNoOriginal != null)
                    {
                        ChangeSkinNoOriginal();
                    }
                    // The texture comes from "texture/skin/<Mc>/<ItemExtra>", and one new material
                    // instance is shared by every renderer in the list.
                    if (SkinGoList != null && SkinGoList.Count > 0)
                    {
                        string tpath = "texture/skin/" + CurrentSkin.ItemTable.Mc + "/" + CurrentSkin.ItemTable.ItemExtra;
                        var texture = Resources.Load<Texture>(tpath);
                        var mumMat = GetMumMaterial(CurrentSkin.ItemTable.Mc);
                        // A copy is made so that setting mainTexture never changes the cached
                        // mother material; the copy keeps the mother's name.
                        var material = new Material(mumMat) { name = mumMat.name };
                        material.mainTexture = texture;
                        SkinGoList.ForEach(g =>
                        {
                            var Meshrender = g.GetComponent<MeshRenderer>();
                            Meshrender.material = material;
                        });
                    }
                }
            }
            CheckIsUnActive();
        }

        /// <summary>
        /// Picks a texture path from the skin state. Original or no skin uses McDetailData, and the
        /// index is passed only when isClassic is true. For a non-changing skin with extra data, a
        /// classic call with an index and isMax false also uses McDetailData. Any other call for
        /// that skin uses the showTexture path.
        /// </summary>
        public Texture GetCurrentSkinTexture(bool isClassic = false, int targetTextureIndex = -1, bool isMax = false)
        {
            if (CurrentSkin == null || McUsing.isSkinOriginal(CurrentSkin))
            {
                return RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(CurrentMcName, isClassic ? targetTextureIndex : -1);
            }
            else
            {
                if (SkinExtraLocalDic.ContainsKey(CurrentSkin.ItemTable.ID))
                {
                    var skinExtra = SkinExtraLocalDic[CurrentSkin.ItemTable.ID];
                    if (!skinExtra.isChangeModel)
                    {
                        if (isClassic && targetTextureIndex != -1 && !isMax)
                        {
                            return RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(CurrentMcName, targetTextureIndex);
                        }
                        else
                        {
                            string tpath = "texture/skin/showTexture/" + CurrentSkin.ItemTable.Mc + "/" + CurrentSkin.ItemTable.ItemExtra;
                            var texture = Resources.Load<Texture2D>(tpath);
                            return texture;
                        }
                    }
                    else
                    {
                        // The model folder is the last segment of LoadMcPlayPath, so "a/b/c" gives
                        // "c".
                        var tempSplit = skinExtra.LoadMcPlayPath.Split('/');
                        string mcname = tempSplit[tempSplit.Length - 1];
                        string tpath = (isClassic ? "texture/level_target/" : "texture/skin/showTexture/") + mcname + "/" + (targetTextureIndex == -1 ? CurrentSkin.ItemTable.ItemExtra : targetTextureIndex.ToString());
                        var texture = Resources.Load<Texture2D>(tpath);
                        return texture;
                    }
                }
                else
                {
                    // With Mc "m", ItemExtra "x" and index 3: classic and not max gives
                    // "texture/level_target/m/3"; classic and max gives
                    // "texture/skin/showTexture/m/x"; non-classic gives
                    // "texture/skin/showTexture/m/3", or ".../m/x" when the index is -1.
                    string tpath = (isClassic && !isMax ? "texture/level_target/" : "texture/skin/showTexture/") + CurrentSkin.ItemTable.Mc + "/" + (isClassic && isMax ? CurrentSkin.ItemTable.ItemExtra : targetTextureIndex == -1 ? CurrentSkin.ItemTable.ItemExtra : targetTextureIndex.ToString());
                    var texture = Resources.Load<Texture2D>(tpath);
                    return texture;
                }
            }
        }

        /// <summary>
        /// For each current skin that changes the model, swaps every "_jianmo" child under the
        /// "tw_&lt;Mc&gt;" object for the select prefab. The classic prefab is chosen when
        /// mapRoot's name contains "_classic", the dare prefab otherwise. That "tw_" object must
        /// exist.
        /// </summary>
        public void CheckIfMcSelect(GameObject mapRoot)
        {
            var allskin = RyAbsFrame.GetRyData<SkinData>().AllCurrentSkinItemID;
            if (allskin == null) { return; }
            allskin.ForEach(item =>
            {
                if (SkinExtraLocalDic.ContainsKey(item.ItemTable.ID))
                {
                    var temp = SkinExtraLocalDic[item.ItemTable.ID];
                    GameObject mcroot = GameObject.Find("tw_" + item.ItemTable.Mc);
                    // The child count is read once before the loop, so replacement objects
                    // appended as new last children are not visited again.
                    int childcount = mcroot.transform.childCount;
                    for (int i = 0; i < childcount; i++)
                    {
                        Transform gof = mcroot.transform.GetChild(i);
                        if (gof.name.Contains("_jianmo"))
                        {
                            if (temp.isChangeModel)
                            {
                                //找到了需要切除换掉的模型
                                var position = gof.transform.localPosition;
                                var rotation = gof.transform.localRotation;
                                var scale = gof.transform.localScale;
                                var parent = gof.transform.parent;
                                UnityEngine.Object.Destroy(gof.gameObject);
                                GameObject tempgo = GameObject.Instantiate(Resources.Load<GameObject>(mapRoot.name.Contains("_classic") ? temp.LoadMcSelectClassicPath : temp.LoadMcSelectDarePath));
                                tempgo.transform.parent = parent;
                                tempgo.transform.localPosition = position;
                                tempgo.transform.localRotation = rotation;
                                tempgo.transform.localScale = scale;
                            }
                        }
                    }
                }
            });
        }

        public string CheckIfLevelSelect(McLevelDataInfo info)
        {
            string targetIceName = string.Empty;
            if (info.LevelType == PassLevelType.Classisc)
            {
                // Removes the select suffix to find the model whose skin applies; for example
                // "foo_ice_level_select" on a classic level becomes "foo". Level types other than
                // classic and dare keep an empty name.
                targetIceName = info.McAssetName.Replace("_ice_level_select", string.Empty);
            }
            else if (info.LevelType == PassLevelType.Dare)
            {
                targetIceName = info.McAssetName.Replace("_fire_level_select", string.Empty);
            }
            var skin = RyAbsFrame.GetRyData<SkinData>().GetCurrentSkin(targetIceName);
            if (skin == null)
            {
                return info.McAssetName;
            }
            // The replacement name is returned only for a model-changing skin; otherwise the asset
            // name is returned unchanged.
            if (SkinExtraLocalDic.ContainsKey(skin.ItemTable.ID))
            {
                var temp = SkinExtraLocalDic[skin.ItemTable.ID];
                if (info.LevelType == PassLevelType.Classisc && temp.isChangeModel)
                {
                    return temp.LoadLevelSelectClassicName;
                }
                if (info.LevelType == PassLevelType.Dare && temp.isChangeModel)
                {
                    return temp.LoadLevelSelectDareName;
                }
            }
            return info.McAssetName;
        }

        public string CheckIfMcPlay(string mcName)
        {
            var skin = RyAbsFrame.GetRyData<SkinData>().GetCurrentSkin(mcName);
            if (skin != null && SkinExtraLocalDic.ContainsKey(skin.ItemTable.ID))
            {
                var temp = SkinExtraLocalDic[skin.ItemTable.ID];
                // An empty LoadMcPlayPath or one equal to "NULL" falls back to mcName.
                return (temp.LoadMcPlayPath.IsNullOrEmpty() || temp.LoadMcPlayPath == "NULL" ? mcName : temp.LoadMcPlayPath);
            }
            return mcName;
        }

        public void SetSkinForCustomFormula(InvisibleItem_Skin skin, Action onFinish = null)
        {
            // Owned or original skins apply at once; any other skin must pass ClickInBag first,
            // and onFinish runs only after it.
            if (skin.isOwn || McUsing.isSkinOriginal(skin))
            {
                ExcuteChangeSkinForCustomFormula(skin);
                if (onFinish != null)
                {
                    onFinish();
                }
            }
            else
            {
                RyAbsFrame.GetRyManager<ItemManager>().ItemDic[skin.ItemTable.ID].ClickInBag(() => {
                    ExcuteChangeSkinForCustomFormula(skin);
                    if (onFinish != null)
                    {
                        onFinish();
                    }
                });
            }
        }

        /// <summary>
        /// Paints the parts of the skin's own model without touching CurrentSkin or SkinData, and
        /// skips renderers that have no MeshRenderer.
        /// </summary>
        void ExcuteChangeSkinForCustomFormula(InvisibleItem_Skin skin)
        {
            var tempSkinGo = GetThisMcSkinPart(skin.ItemTable.Mc);
            if (tempSkinGo.Count>0)
            {
                var temp = GetFormulaSkinMaterial(skin.ItemTable.Mc, skin.ItemTable.ItemExtra);
                tempSkinGo.ForEach(g =>
                {
                    var Meshrender = g.GetComponent<MeshRenderer>();
                    if (Meshrender!=null)
                    {
                        Meshrender.material = temp;
                    }
                });
            }
        }

        public Material GetFormulaSkinMaterial(string mcName,string formulaSkinName)
        {
            // For mcName "m" and formulaSkinName "skin_red", the texture is loaded from
            // "texture/skin/m/red" and the new material is named "skin_red".
            string temp = formulaSkinName.Replace("skin_", string.Empty);
            string tpath = "texture/skin/" + mcName+"/"+temp;
            var texture = Resources.Load<Texture>(tpath);
            var mumMat = GetMumMaterial(mcName);
            return new Material(mumMat) { name = "skin_"+temp,mainTexture=texture};
        }

        #region 测试单个皮肤
        /// <summary>
        /// Applies the skin directly, with no ownership or bag check.
        /// </summary>
        public void ItemShow(InvisibleItem_Skin skin)
        {
            ExcuteChangeSkinForCustomFormula(skin);
        }
        #endregion

        #endregion

        #endregion

        #endregion
    }
}
