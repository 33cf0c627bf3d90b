/*
 * Runs the formula-recording flow for a puzzle cube model, from entry to upload. Entry starts with
 * a server request, which may route through a priced purchase dialog before OnAllowEnter switches
 * scenes. In the scene, InitByMc builds per-piece tables of paintable corners, original materials
 * and gray copies, all keyed by child path under McRoot. ChooseColor and OnPickGo repaint pieces.
 * Moves arriving before OnStartTranscribe are kept as the starting state; moves after it go into
 * _CustomFormula together with camera viewpoints. The Submit methods serialize _CustomFormula to
 * JSON for the server, and OnFormulaTranscribeClose clears every table so the next model can be
 * initialised.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Implement;
using Implement.Mc.AbsBaseClass;
using Velmelor.Enum;
using Rycommon.BaseType;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.View;
using Rycommon;

using Share_mc.Protocol;

using UnityEngine;
using Com.Dorvilio.Game;

#endregion

public class McFormulaTranscribeManager : RyAbsManager
{
    public enum ComeFrom
    {
        None = 0,
        SceneMcSelect = 1,
        CustomFormulaDepot = 2,
    }

    /// <summary>
    /// ThreadStatic gives each thread its own field, so Instance called from another thread lazily
    /// builds a separate manager.
    /// </summary>
    [ThreadStatic] private static McFormulaTranscribeManager _instance;

    public static McFormulaTranscribeManager Instance
    {
        get { return _instance ?? (_instance = new McFormulaTranscribeManager()); }
    }

    public static void SetToFrame()
    {
        // Registers with the frame only once; a second call only logs, so Init does not run twice
        // on the shared instance.
        if (!RyAbsFrame.IsSetManager<McFormulaTranscribeManager>())
        {
            var instance = Instance;
            instance.Init();
            RyAbsFrame.SetRyManager(instance);
        }
        else
        {
            RyDebuger.Log(Instance + " is Inited");
        }
    }

    /// <summary>
    ///     是否允许自由视角变式
    /// </summary>
    private bool _isAllowFreeView = true;

    public bool isAllowFreeView
    {
        get { return _isAllowFreeView; }
    }

    public bool isStarTranscribe { get; private set; }

    public ComeFrom ComeFromWhere { get; private set; }

    public void SetComeFrom(ComeFrom cf)
    {
        ComeFromWhere = cf;
    }


    protected override void RegisterCareEvent()
    {
        RyAbsFrame.StaticWatchEvent(EventCode.Logic_MagicCubeMoveStep, OnMcStepMove);
        // The gray material is loaded here. The gray arrays that InitByMc builds hold whatever
        // GrayMaterial is when InitByMc runs, so this must have run first.
        GrayMaterial = Resources.Load<Material>("Materials/mc_common/default_CM");
    }

    /// <summary>
    ///     允许自由视角转变
    /// </summary>
    /// <param name="isAllow"></param>
    public void SetAllowFreeViewVisual(bool isAllow)
    {
        _isAllowFreeView = isAllow;
    }

    /// <summary>
    ///     关闭公式录制
    /// </summary>
    public void OnFormulaTranscribeClose()
    {
        // All tables filled by InitByMc use Dictionary.Add. They must be cleared here before
        // InitByMc runs again, or the repeated keys throw. Dropping _CustomFormula makes the next
        // OnStartTranscribe build a fresh formula.
        MaterialNameListDictionary.Clear();
        AllowAndMappingDic.Clear();
        OriMcMaterialDic.Clear();
        MaterialDictionary.Clear();
        BeforeStartPathofMcList.Clear();
        AllGrayDic.Clear();
        RyDebuger.Log("这里清除了公式");
        isStarTranscribe = false;
        _CustomFormula = null;
    }


    /// <summary>
    ///     记录允许变色的角和其映射
    /// </summary>
    private Dictionary<GameObject, GameObject> AllowAndMappingDic = new Dictionary<GameObject, GameObject>();


    /// <summary>
    ///     记录原始材质的MC
    /// </summary>
    private Dictionary<string, Material[]> OriMcMaterialDic = new Dictionary<string, Material[]>();


    /// <summary>
    ///     灰色
    /// </summary>
    public Material GrayMaterial;

    /// <summary>
    ///     变灰
    /// </summary>
    private Dictionary<string, Material[]> AllGrayDic = new Dictionary<string, Material[]>();

    public Dictionary<string, List<string>> MaterialNameListDictionary = new Dictionary<string, List<string>>();

    public Dictionary<string, Material> MaterialDictionary = new Dictionary<string, Material>();

    /// <summary>
    ///     初始化公式录制的魔方
    /// </summary>
    public void InitByMc(GameObject go)
    {
        AllowAndMappingDic.Clear();
        // The mapping list is looked up by the model's GameObject name, so the name must match the
        // detail data.
        List<ColorAllowAndMapping> list = RyAbsFrame.GetRyData<McDetailData>().GetMappingList(go.name);
        // McRoot is set before the null check, so later path lookups still target this model even
        // when it has no mapping list.
        McRoot = go;
        if (list == null)
        {
            RyDebuger.LogError("空");
            return;
        }

        list.ForEach(item =>
                     {
                         // Transform.FindChild returns null for a missing path, so a path absent
                         // from the model throws NullReferenceException on .gameObject.
                         GameObject allow = go.transform.FindChild(item.ColorAllowCornerPath).gameObject;
                         // The literal "NULL" means the corner has no separate mapped piece and is
                         // painted itself.
                         GameObject mapping = item.MappingPath.Equals("NULL")
                                                  ? null
                                                  : go.transform.FindChild(item.MappingPath).gameObject;

                         // Tables are keyed by the path of the piece actually painted: the mapping
                         // path when present, otherwise the corner path.
                         string mapkey = item.MappingPath.Equals("NULL") ? item.ColorAllowCornerPath : item.MappingPath;


                         // An allowed corner listed twice makes Add throw.
                         AllowAndMappingDic.Add(allow, mapping);
                         Material[] ms = (mapping ?? allow).GetComponent<MeshRenderer>().sharedMaterials;

                         ms.ToList().ForEach(m =>
                                             {
                                                 // MaterialDictionary is not cleared at the start of
                                                 // this method, so the ContainsKey guard keeps
                                                 // earlier entries and skips repeated names.
                                                 if (!MaterialDictionary.ContainsKey(m.name))
                                                 {
                                                     MaterialDictionary.Add(m.name, m);
                                                 }
                                             });


                         List<string> names = ms.Select(ori => ori.name).ToList();


                         // Two entries resolving to the same mapkey throw here, before the
                         // original and gray tables are written.
                         MaterialNameListDictionary.Add(mapkey, names);
                        
                         #region V1.6.1 粉像素 处理

                         var oriList = ms.ToList();
                         Material[] grayMa = new Material[ms.Length];
                         // The gray array is a separate copy, so replacing its slots leaves ms and
                         // the renderer's shared materials untouched.
                         ms.CopyTo(grayMa, 0);

                         // Every material whose name lacks "black" becomes gray. For example,
                         // [blackA, red, blackB] becomes [blackA, Gray, blackB].
                         var list1 = ms.ToList().FindAll(ma => !ma.name.ToLower().Contains("black"));
                         list1.ForEach(temp =>
                                       {
                                           int index = oriList.IndexOf(temp);
                                           grayMa[index] = GrayMaterial;
                                       });


                         // The shared array itself is stored as the original, and
                         // RequestOriMcMaterial later writes it back.
                         OriMcMaterialDic.Add(mapkey, ms);
                         AllGrayDic.Add(mapkey, grayMa);

                         #endregion
                     });
    }


    private bool isSelectColor;


    private Material CurrentMaterial;

    private MeshRenderer CurrentMeshRender;

    private McUsing.CMList OriCmList;


    /// <summary>
    /// A null material switches picking off; any other material becomes the paint used by OnPickGo.
    /// </summary>
    public void ChooseColor(Material material)
    {
        if (material == null)
        {
            isSelectColor = false;
        }
        else
        {
            CurrentMaterial = material;
            isSelectColor = true;
        }
    }


    /// <summary>
    /// Paints a clicked piece with CurrentMaterial. Picks are ignored with no colour chosen, once
    /// recording has started, or while the multi-colour corner view is open.
    /// </summary>
    public void OnPickGo(GameObject go)
    {
        if (!isSelectColor)
        {
            return;
        }

        if (isStarTranscribe)
        {
            return;
        }

        if (ViewPluralityColorCorner.Instance.ViewRoot != null && ViewPluralityColorCorner.Instance.ViewRoot.activeInHierarchy)
        {
            return;
        }

        // The piece is swapped for its mapped piece. Clicks on objects that are not allowed
        // corners resolve to null and are ignored.
        go = GetMappingGo(go);


        if (go == null)
        {
            return;
        }


        // The renderer is kept in a field because OnChangeMaterial, which may be called later from
        // the multi-colour view, writes to it.
        CurrentMeshRender = go.GetComponent<MeshRenderer>();

        List<Material> oriMa = CurrentMeshRender.sharedMaterials.ToList();
        List<Material> validMa = oriMa.FindAll(ma => !ma.name.ToLower().Contains("black"));

        if (validMa.Count == 0)
        {
            throw new Exception(string.Format("物体{0}去除无效材质后就没有了", go.name));
        }

        if (oriMa.Count == 0)
        {
            throw new Exception(string.Format("物体{0}并找不到材质list", go.name));
        }

        // With several non-black slots, the user picks the slot in a separate view that is given
        // OnChangeMaterial as its callback.
        if (oriMa.Count > 1 && validMa.Count > 1)
        {
            var data = new PlurailtyColorCornerData(CurrentMaterial, oriMa, OnChangeMaterial);
            this.ExIssueEvent(EventCode.View_OpenPluralityColorCorner, data);
            return;
        }
        // With exactly one non-black slot, that slot is replaced in place. For example, [black,
        // black, red] becomes [black, black, chosen].
        if (oriMa.Count > 1 && validMa.Count == 1)
        {
            int index = oriMa.IndexOf(validMa[0]);
            oriMa[index] = CurrentMaterial;
            OnChangeMaterial(oriMa.ToArray());
            return;
        }
        if (oriMa.Count == 1 && validMa.Count == 1)
        {
            OnChangeMaterial(new[] { CurrentMaterial });
        }
    }


    /// <summary>
    /// Writes each stored original array back through the instancing materials setter, finding each
    /// piece by its key path under McRoot.
    /// </summary>
    public void RequestOriMcMaterial()
    {
        foreach (KeyValuePair<string, Material[]> keyValuePair in OriMcMaterialDic)
        {
            Material[] mas = keyValuePair.Value;
            MeshRenderer render = McRoot.transform.FindChild(keyValuePair.Key).gameObject.GetComponent<MeshRenderer>();
            render.materials = mas;
        }
    }

    /// <summary>
    /// Same as RequestOriMcMaterial, but applies the arrays in which every non-black slot is gray.
    /// </summary>
    public void RequestMcGrayMaterial()
    {
        foreach (KeyValuePair<string, Material[]> keyValuePair in AllGrayDic)
        {
            Material[] mas = keyValuePair.Value;
            MeshRenderer render = McRoot.transform.FindChild(keyValuePair.Key).gameObject.GetComponent<MeshRenderer>();
            render.materials = mas;
        }
    }

    public void OnStartTranscribe()
    {
        // The formula is built only once per session. It snapshots the moves made before recording
        // and the current material names of every mapped piece. Later calls only add the current
        // viewpoint.
        if (_CustomFormula == null)
        {
            List<FormulaMaterial> ms = ReadFormulaMaterialFromMc();
            _CustomFormula = new CustomFormula(McRoot.name, BeforeStartPathofMcList, ms);
        }
        // The first viewpoint is the current rotation of the camera's parent.
        _CustomFormula.AddVisual(RyAbsFrame.GetRyManager<McVisualManager>().GetEmptyParentRotation);
        isStarTranscribe = true;
    }


    /// <summary>
    /// Records the current viewpoint as a new step. It returns false when no formula exists, or
    /// when the view matches the last one within a gap of 1 on all three axes.
    /// </summary>
    public bool AddVisual()
    {
        if (_CustomFormula == null)
        {
            return false;
        }

        Vector3 lastVis = _CustomFormula.GetLastVisual(_CustomFormula.IsThisVisualList.Count);
        Vector3 cur = RyAbsFrame.GetRyManager<McVisualManager>().GetEmptyParentRotation;
        if (isTwoV3TooClose(lastVis, cur, 1))
        {
            return false;
        }

        _CustomFormula.AddVisual(cur);
        return true;
    }

    public void AddDesc(string desc)
    {
        _CustomFormula.AddDesc(desc);
    }

    public void EndDesc(string desc = null)
    {
        _CustomFormula.EndDesc(desc);
    }


    /// <summary>
    ///     往回走一步
    /// </summary>
    public void BackOneStep()
    {
        _CustomFormula.BackOneStep(OnLastVisual, OnLasRotate);
    }


    /// <summary>
    /// Serializes the formula's viewpoints, materials, view plan and step descriptions as JSON
    /// strings, then sends them with the initial and recorded moves.
    /// </summary>
    public void SubmitFormula(string formulaName, string formulaDesc, bool isOpen,
                              Action<DtoCustomFormulaQuery> OnSuccess = null)
    {
        var p = new DtoCustomFormulaSubmit();

        p.InitPath.AddRange(_CustomFormula.InitDtoPathofMcList);
        p.FormulaPath.AddRange(_CustomFormula.DtoPathOfMcList);

        p.FormulaVisual = JsonUtility.ToJson(_CustomFormula.formulaVisualList.ToJsonAbleList());

        // Unity appends " (Instance)" to the names of instanced materials. The suffix is removed
        // so stored names match the shared material names.
        p.FormulaMaterials = JsonUtility.ToJson(_CustomFormula.formulaMaterialList.ToJsonAbleList()).Replace(" (Instance)", string.Empty);


        p.FormulaPlan = JsonUtility.ToJson(_CustomFormula.IsThisVisualList.ToJsonAbleList());

        p.StepDesc = JsonUtility.ToJson(_CustomFormula.descDetailList.ToJsonAbleList());

        p.isOpen = isOpen;
        p.FormulaDesc = formulaDesc;
        p.McName = _CustomFormula.McName;
        p.FormulaName = formulaName;


        // Only a success reply is handled; other error codes leave the callback uncalled.
        RyAbsProtocol.Init(McLogicCode.CustomFormula_Submit, p).SendProtocol(
                                                                             (protocol) =>
                                                                             {
                                                                                 if (protocol.ErrorCode ==
                                                                                     RyErrorCode.Common_Success.Value)
                                                                                 {
																					 RyDebuger.LogError("成功提交");
                                                                                     var dto =
                                                                                         protocol
                                                                                             .GetMessage
                                                                                             <DtoCustomFormulaQuery>();

                                                                                     // A missing isFree flag counts as not free.
                                                                                     bool isFreee = protocol.GetBool("isFree").HasValue? protocol.GetBool("isFree").Value:false;

                                                                                        if (!isFreee)
                                                                                        {
                                                                                            // A non-free success reply is read with .Value, so
                                                                                            // it must carry ChargeCountRest. The remaining count
                                                                                            // is passed to the formula data.
                                                                                            int restCount = protocol.GetInt("ChargeCountRest").Value;
                                                                                            RyAbsFrame.GetRyData<McCustomFormulaData>().OnSubmitSuccess(restCount);

                                                                                        }
                                                                                        if (OnSuccess != null)
                                                                                     {
                                                                                         OnSuccess(dto);
                                                                                     }
                                                                                 }
                                                                             });
    }


    /// <summary>
    /// Admin upload of a system formula. The name, description and each step description must use
    /// the tagged multi-language format read by GetSlefSettingIl8n.
    /// </summary>
    public void SubmitFormulaByAdmin(string formulaName, string formulaDesc, bool isOpen,
                                     Action<DtoCustomFormulaQuery> OnSuccess = null)
    {
        var dto = new DtoSystemFormula();

        dto.FormulaMaterials = JsonUtility.ToJson(_CustomFormula.formulaMaterialList.ToJsonAbleList());

        dto.FormulaPlan = JsonUtility.ToJson(_CustomFormula.IsThisVisualList.ToJsonAbleList());
        dto.FormulaVisual = JsonUtility.ToJson(_CustomFormula.formulaVisualList.ToJsonAbleList());
        dto.InitPath.AddRange(_CustomFormula.InitDtoPathofMcList);
        dto.FormulaPath.AddRange(_CustomFormula.DtoPathOfMcList);
        dto.isOpen = isOpen;

        dto.McName = _CustomFormula.McName;
        dto.Il8nFormulaName = GetSlefSettingIl8n(formulaName);
        dto.Il8nFormulaDesc = GetSlefSettingIl8n(formulaDesc);
        dto.Il8nStepDesc.AddRange(GetSystemFormulaStepDescIl8n());


        RyAbsProtocol.Init(McLogicCode.CustomFormula_SubmitByAdmin, dto)
                     .AppendData("admin", "admin")
                     .SendProtocol(protocol =>
                                       {
                                           if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                                           {
                                               var result = protocol.GetMessage<DtoCustomFormulaQuery>();
                                               if (OnSuccess != null)
                                               {
                                                   OnSuccess(result);
                                               }
                                           }
                                       });
    }


    /// <summary>
    ///     提交此公式
    /// </summary>
    /// <param name="formulaName"></param>
    /// <param name="formulaDesc"></param>
    /// <param name="ex"></param>
    public void SubmitExtraClassicFormulaByAdmin(string formulaName, string formulaDesc, string ex)
    {
        var dto = new DtoSystemFormula();
        dto.FormulaMaterials = JsonUtility.ToJson(_CustomFormula.formulaMaterialList.ToJsonAbleList());

        dto.FormulaPlan = JsonUtility.ToJson(_CustomFormula.IsThisVisualList.ToJsonAbleList());
        dto.FormulaVisual = JsonUtility.ToJson(_CustomFormula.formulaVisualList.ToJsonAbleList());
        dto.InitPath.AddRange(_CustomFormula.InitDtoPathofMcList);
        dto.FormulaPath.AddRange(_CustomFormula.DtoPathOfMcList);
        dto.isOpen = false;

        dto.McName = _CustomFormula.McName;
        dto.Il8nFormulaName = GetSlefSettingIl8n(formulaName);
        dto.Il8nFormulaDesc = GetSlefSettingIl8n(formulaDesc);
        dto.Il8nStepDesc.AddRange(GetSystemFormulaStepDescIl8n());

        RyAbsProtocol.Init(McLogicCode.CustomFormula_ExtraClassicSubmitByAdmin, dto)
                     .AppendData("LevelIndexFor", ex)
                     .AppendData("admin", "admin")
                     .SendProtocol(protocol =>
                                       {
                                           if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                                           {
                                               this.ExIssueEvent(EventCode.View_CreateFloatTip, "成功上传");
                                           }
                                       });
    }


    /// <summary>
    /// Parses blocks of the form "[/X]text[/End]", where X must be a RyIl8nVersion member name. For
    /// example, "[/X]abc[/End]" gives one node with type X and content "abc". An unknown X makes
    /// Enum.Parse throw, text after a second ']' in a block is dropped, and content with no tagged
    /// block gives an empty list.
    /// </summary>
    private DtoIl8nDatNodeList GetSlefSettingIl8n(string content)
    {
        DtoIl8nDatNodeList childDto = new DtoIl8nDatNodeList();
        childDto.PurposeDesc = "il8n";

        string[] typeContents = content.Split(new[] { @"[/End]" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var typeContent in typeContents)
        {
            // The pieces are "[/X" and the text, and removing "[/" from the first leaves the type
            // name.
            string[] splits = typeContent.Split(']');
            string typeString = splits[0].Replace("[/", string.Empty);
            RyIl8nVersion type = (RyIl8nVersion)
                Enum.Parse(typeof(RyIl8nVersion), typeString);
            var node = new DtoIl8nNode();
            node.Il8nType = type.ToString();
            node.Il8nContent = splits[1];

            childDto.Il8NNodeList.Add(node);
        }


        return childDto;
    }


    /// <summary>
    /// Converts each step description range into a multi-language node list, keeping FromIndex and
    /// EndIndex unchanged.
    /// </summary>
    private List<SystemFormulaStepDescIl8n> GetSystemFormulaStepDescIl8n()
    {
        var list = new List<SystemFormulaStepDescIl8n>();

        _CustomFormula.descDetailList.ForEach(item =>
                                              {
                                                  var temp = new SystemFormulaStepDescIl8n();
                                                  temp.FromIndex = item.FromIndex;
                                                  temp.EndIndex = item.EndIndex;
                                                  temp.Il8nDesc = GetSlefSettingIl8n(item.Desc);
                                                  list.Add(temp);
                                              });
        return list;
    }

    public bool EndFormulaTranscribe(string desc = null)
    {
        // Ending is refused unless more than one viewpoint has been recorded.
        if (_CustomFormula.IsThisVisualList.Count <= 1)
        {
            return false;
        }
        Vector3 v = McVisualManager.Instance.GetEmptyParentRotation;
        Vector3 lastVis = _CustomFormula.GetLastVisual(0);

        //不是同样视角
        if (!isTwoV3TooClose(v, lastVis))
        {
            _CustomFormula.AddVisual(v);
        }

        _CustomFormula.EndFormulaTranscribe(desc);
        return true;
    }

    public void ChangeDesc(string desc)
    {
        _CustomFormula.ChangeDesc(desc);
    }

    /// <summary>
    ///     请求别人的公式文件
    /// </summary>
    /// <param name="mcName"></param>
    public void FormulaQuery(string mcName)
    {
        RyAbsProtocol.Init(McLogicCode.CustomFormula_Query)
                     .AppendData("McName", mcName)
                     .SendProtocol(protocol =>
                                       {
                                           protocol.ErrorCode.Swith(
                                                                    protocol)
                                                   .Case(
                                                         RyErrorCode.Common_Success.Value,
                                                         s =>
                                                             {
                                                                 var dto = s
                                                                     .GetMessage
                                                                     <DtoCustomFormulaQuery>();
                                                                 this.ExIssueEvent(EventCode.View_OpenCustomFormulaDepot,
                                                                                   dto);
                                                             })
                                                   .Default(null);
                                       });
    }


    /// <summary>
    ///     强制标记一个视角，弃而不用
    /// </summary>
    public void ForceMarkVisual(Action onsuccess)
    {
        // Adds the current view with no closeness check, so the same view can be recorded twice.
        Vector3 v = McVisualManager.Instance.GetEmptyParentRotation;
        _CustomFormula.AddVisual(v);
        if (onsuccess != null)
        {
            onsuccess();
        }
    }


    /// <summary>
    ///     尝试进入录制公式
    /// </summary>
    public void RequestEnterFormulaTranscribe()
    {
        // The server either admits the user (a plain success, or admission using a paid charge,
        // both go to OnAllowEnter) or reports too few free uses, which opens the price list.
        RyAbsProtocol.Init(McLogicCode.CustomFormula_RequestEnterTranscribe).SetIsCloseOpsat(false).SendProtocol(
                                                                                                                 protocol =>
                                                                                                                 {
                                                                                                                     protocol
                                                                                                                         .ErrorCode
                                                                                                                         .Swith
                                                                                                                         (protocol)
                                                                                                                         .Case
                                                                                                                         (RyErrorCode
                                                                                                                              .Common_Success
                                                                                                                              .Value,
                                                                                                                          s =>
                                                                                                                          {
                                                                                                                              OnAllowEnter();
                                                                                                                          })
                                                                                                                         .Case
                                                                                                                         (McErrorCode
                                                                                                                              .
                                                                                                                              CustomFormula_EnterTranscribeByChargeCount
                                                                                                                              .Value,
                                                                                                                          charge =>
                                                                                                                          {
                                                                                                                              OnAllowEnter();
                                                                                                                          })
                                                                                                                         .
                                                                                                                         Case(McErrorCode
                                                                                                                                  .
                                                                                                                                  CustomFormula_FreeCountNotEnough
                                                                                                                                  .
                                                                                                                                  Value,
                                                                                                                              f =>
                                                                                                                              {
                                                                                                                                  OnNeedToBuyTranscribeCount
                                                                                                                                      ();
                                                                                                                              })
                                                                                                                         .Default(null);
                                                                                                                 });
    }


    private void OnNeedToBuyTranscribeCount()
    {
        // The price list view gets BuyItemCallBack as the action to run when a price row is
        // chosen.
        this.ExIssueEvent(EventCode.View_OpenCustomFormulaTrianscribePriceList, new Action<LD_CustomFormulaTranscribeCountPriceTable>(BuyItemCallBack));
    }


    private void BuyItemCallBack(LD_CustomFormulaTranscribeCountPriceTable priceTable)
    {
        DtoUserExtend extend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;

        // Gold is checked before intellect, so only the first shortfall is shown.
        if (priceTable.Gold > extend.GoldCount)
        {
            this.ExIssueEvent(EventCode.View_CreateFloatTip, "没有足够金币");
            return;
        }

        if (priceTable.Intellect > extend.IntellectCount)
        {
            this.ExIssueEvent(EventCode.View_CreateFloatTip, "没有足够智力");
            return;
        }


        Il8nString desc;

        // A single-currency prompt is used when exactly one price is non-zero. For example, Gold
        // 0, Intellect 50, Count 3 gives "spend 50 intellect for 3". Both non-zero, or both zero,
        // use the two-currency prompt.
        if ((priceTable.Gold == 0 && priceTable.Intellect != 0) ||
            (priceTable.Intellect == 0 && priceTable.Gold != 0))
        {
            desc =
                new Il8nString("是否花费{0}{1}购买{2}次", priceTable.Gold == 0 ? priceTable.Intellect.ToString() : priceTable.Gold.ToString(),
                               priceTable.Gold == 0 ? "智力" : "金币", priceTable.Count.ToString());
        }
        else
        {
            desc =
                new Il8nString("是否花费{0}{1}以及{2}{3}购买{4}次", priceTable.Intellect.ToString(), "智力",
                               priceTable.Gold.ToString(), "金币", priceTable.Count.ToString());
        }

        Il8nString sure = new Il8nString("购买公式录制次数");
        // Confirming the dialog sends the purchase request for this price row.
        var info = new RyViewDialogInfo(desc, sure, null, () => { RequestBuyTranscribeCount(priceTable); }, true, false, true);

        this.ExIssueEvent(EventCode.View_CreateDialog, info);
    }


    private void RequestBuyTranscribeCount(LD_CustomFormulaTranscribeCountPriceTable table)
    {
        RyAbsProtocol.Init(McLogicCode.CustomFormula_RequestBuyTranscribeCount).AppendData("id",table.id).SetIsCloseOpsat(false).SendProtocol(protocol =>
                                                                                                 {
                                                                                                     protocol.ErrorCode.Swith(protocol)
                                                                                                             .Case(RyErrorCode.Common_Success.Value,
                                                                                                                   s =>
                                                                                                                   {
                                                                                                                       // On success, the bought count is added locally and
                                                                                                                       // the user's currency record is replaced by the
                                                                                                                       // server's copy before entry proceeds.
                                                                                                                       RyAbsFrame.GetRyData<McCustomFormulaData>().OnBuyTranscribeCountSuccess(table.Count);
                                                                                                                       DtoUserExtend extend = s.GetMessage<DtoUserExtend>();
                                                                                                                       RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = extend;

                                                                                                                       OnAllowEnter();
                                                                                                                   })
                                                                                                             .Default(null);
                                                                                                 });
    }

    private void OnAllowEnter()
    {
		// The HTTP module is force-closed before the scene switch starts.
		RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
        this.ExIssueEvent(EventCode.View_CreateLoading);
        // The model name and origin were stored in ExtraData before entry was requested, and are
        // read back here to carry into the recording scene.
        string mcName = RyAbsFrame.GetRyData<ExtraData>().GetData<string>("FormulaTranscribeMcName");
        ComeFrom comeFrom = RyAbsFrame.GetRyData<ExtraData>().GetData<ComeFrom>("FormulaTranscribeComeFrom");
        RyAbsFrame.GetRyManager<McFormulaTranscribeManager>().SetComeFrom(comeFrom);
        // The current level info is saved under the key "SceneMcSelect".
        RyAbsFrame.GetRyData<ExtraData>().SaveData(ComeFrom.SceneMcSelect.ToString(), SceneSelectLevel.Instance.mcLevelDataInfo);
        this.ExIssueEvent(EventCode.Scene_EnterSceneFormulaTranscribe, mcName);
    }

    #region 单个视角记录解决操作

    /// <summary>
    ///     魔方
    /// </summary>
    private GameObject McRoot;

    /// <summary>
    ///     视角移动动作
    /// </summary>
    private Tweener VisualTweener;

    /// <summary>
    ///     防止回退第一步时，连续回退的视角会重合
    /// </summary>
    private Vector3 LastVisual;


    /// <summary>
    /// Uses the instancing materials setter on whichever renderer OnPickGo stored last, which gives
    /// instance names that ReadFormulaMaterialFromMc and SubmitFormula strip.
    /// </summary>
    private void OnChangeMaterial(Material[] material)
    {
        CurrentMeshRender.materials = material;
    }

    private GameObject GetMappingGo(GameObject go)
    {
        // Returns the mapped piece, or the corner itself when its mapping is null, or null when
        // the object is not an allowed corner.
        return AllowAndMappingDic.ContainsKey(go) ? AllowAndMappingDic[go] ?? go : null;
    }

    /// <summary>
    /// Reads the current material names of every painted piece, keyed by the same path rule as
    /// InitByMc. It returns null when the model has no mapping list.
    /// </summary>
    public List<FormulaMaterial> ReadFormulaMaterialFromMc()
    {
        List<FormulaMaterial> formulaMs = new List<FormulaMaterial>();

        List<ColorAllowAndMapping> list = RyAbsFrame.GetRyData<McDetailData>().GetMappingList(McRoot.name);
        if (list == null)
        {
            return null;
        }

        list.ForEach(item =>
                     {
                         string cornerPath = item.MappingPath.Equals("NULL") ? item.ColorAllowCornerPath : item.MappingPath;
                         Transform trans = McRoot.transform.FindChild(cornerPath);
                         List<string> materialNames =
                             ((MeshRenderer) trans.GetComponent<MeshRenderer>()).sharedMaterials.Select(ma => ma.name.Replace(" (Instance)",string.Empty)).ToList();


                         FormulaMaterial formulaMaterial = new FormulaMaterial(cornerPath, materialNames);
                         formulaMs.Add(formulaMaterial);
                     });

        return formulaMs;
    }


    #region 公式录制的部分逻辑部分

    /// <summary>
    ///     魔方移动
    /// </summary>
    /// <param name="eventData"></param>
    private void OnMcStepMove(RyEventData eventData)
    {
        // Moves are recorded only while the recording view is active; other cube moves are
        // ignored.
        if (ViewFormulaTranscribe.Instance.ViewRoot != null && ViewFormulaTranscribe.Instance.ViewRoot.activeInHierarchy
            )
        {
            // The event data is cast with as, so non-path data arrives as null.
            var dtoPathOfMc = eventData.Data as DtoPathOfMc;


            OneStepMove(dtoPathOfMc);
        }
    }


    /// <summary>
    /// Moves made before OnStartTranscribe define the starting layout; moves after it become the
    /// formula itself.
    /// </summary>
    private void OneStepMove(DtoPathOfMc dtoPathOfMc)
    {
        if (!isStarTranscribe)
        {
            BeforeStartTranscribe(dtoPathOfMc);
        }
        else
        {
            AfterStartTranscribe(dtoPathOfMc);
        }
    }

    private List<DtoPathOfMc> BeforeStartPathofMcList = new List<DtoPathOfMc>();

    private void BeforeStartTranscribe(DtoPathOfMc dto)
    {
        BeforeStartPathofMcList.Add(dto);
    }


    private CustomFormula _CustomFormula;

    private void AfterStartTranscribe(DtoPathOfMc dtoPathOfMc)
    {
        Vector3 parentV = McVisualManager.Instance.GetEmptyParentRotation;

        // The first recorded move also records the view it was made from.
        if (_CustomFormula.formulaVisualList.Count == 0)
        {
            _CustomFormula.AddVisual(parentV);
            _CustomFormula.AddDtoPathofMc(dtoPathOfMc);
        }
        else
        {
            // The last viewpoint is stored as a float collection and rebuilt into a Vector3 for
            // comparison.
            List<float> lastVisual = _CustomFormula.formulaVisualList[_CustomFormula.formulaVisualList.Count - 1].ToList();

            // A new view is inserted only when the camera moved since the last one, so consecutive
            // moves from one view share a single entry.
            if (!isTwoV3TooClose(parentV, lastVisual.ToVector3(), 1))
            {
                _CustomFormula.AddVisual(parentV);
            }

            _CustomFormula.AddDtoPathofMc(dtoPathOfMc);
        }
    }


    private void Next()
    {
    }


    /// <summary>
    /// Passed to BackOneStep to replay a previous view. It reports true when the tween request
    /// returns null, and Next is an empty completion callback.
    /// </summary>
    private bool OnLastVisual(Vector3 vector3)
    {
        return McVisualManager.Instance.RequestRotateByTween(vector3, Next) == null;
    }

    /// <summary>
    /// Passed to BackOneStep to reverse a move through the corner rotator; its result is passed
    /// straight back.
    /// </summary>
    private bool OnLasRotate(DtoPathOfMc dtoPathOfMc)
    {
        return
            McRotateManager.Instance.irRotateCorner.RequestRotate(dtoPathOfMc);
    }

    /// <summary>
    /// Two rotations count as the same view only when FloatEqual accepts all three components with
    /// the given gap. A single differing axis returns false.
    /// </summary>
    private bool isTwoV3TooClose(Vector3 a, Vector3 b, float gap = 1)
    {
        int c = 0;

        a.ForEach(x => { if (x.FloatEqual(b.x, gap)) c++; },
                  y => { if (y.FloatEqual(b.y, gap)) c++; },
                  z => { if (z.FloatEqual(b.z, gap)) c++; });

        return c == 3;
    }

    #endregion

    #endregion
}
