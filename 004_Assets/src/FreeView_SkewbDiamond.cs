/*
 * Runs a skewb-diamond puzzle in free view: it indexes the pieces under McRoot, scrambles them
 * with random corner turns, repaints materials and decides when a level is finished. AddEvent
 * fills SDElementList and CornerFaceAndSonPDictionary, which groups corner face children by name,
 * and PaintAllCorner rebuilds that dictionary when it is given materials. The finish judges, the
 * skin face list and the strict check all read these collections, so they depend on that indexing
 * having run. _InitLevel scrambles first, then picks a judge from LevelId, then hands the random
 * path to the manager. Finish is decided by measuring world distances between SonPGo objects
 * against the constants, or by comparing center orientations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Velmelor.Frame;
using Rycommon.Debug;
using UnityEngine;

/// <summary>
/// 黑六魔术方体
/// </summary>
public class FreeView_SkewbDiamond : AbsMcFreeViewBase
{
    /// <summary>
    /// World distances checked by the finish judges: SHORT is a corner face to its matching center,
    /// MID is the level-one target when a face name has two corner entries, and CORNER_TO_CORNER is
    /// between successive same-named corner faces in level two.
    /// </summary>
    public const float CENTER_TO_CORNER__SHORT_DISTANCE = 61.77f;
    public const float CENTER_TO_CORNER__MID_DISTANCE = 73.8f;
    public const float CENTER_TO_CORNER__LONG_DISTANCE = 84.29f;
    public const float CORNER_TO_CORNER_SHORT_DISTANCE = 36.09f;
    /// <summary>
    /// ThreadStatic gives each thread its own instance, which Instance creates on first access from
    /// that thread.
    /// </summary>
    [ThreadStatic] private static FreeView_SkewbDiamond _instance;

    public List<GameObject> StaticReferenceCenterPosGoList = new List<GameObject>();
    /// <summary>
    /// Every child of McRoot except Core and reference, wrapped once by AddEvent.
    /// </summary>
    public List<SkewbDiamond.SkewbDiamondSingleElement> SDElementList = new List<SkewbDiamond.SkewbDiamondSingleElement>();
    /// <summary>
    /// Keyed by a corner face name such as face5, holding one wrapped element per corner child with
    /// that name; the finish judges and the skin list read it.
    /// </summary>
    public Dictionary<string, List<SkewbDiamond.SkewbDiamondSingleElement>> CornerFaceAndSonPDictionary = new Dictionary<string, List<SkewbDiamond.SkewbDiamondSingleElement>>();

    /// <summary>
    /// Cache for GetFaceGoLsitForSkin, emptied by CleanAllData so it is rebuilt on the next
    /// request.
    /// </summary>
    private List<GameObject> FaceGoListForSkin = new List<GameObject>();

    public FreeView_SkewbDiamond() : base("mc_skewb_diamond")
    {
    }

    /// <summary>
    /// Builds num moves, each a three-character sign string naming a corner plus a turn of 120 or
    /// -120; unlike RandomPuzzle, nothing is applied to the model here.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        var pl = new List<DtoPathOfMc>();
        for (var i = 0; i < num; i++)
        {
            var d = new DtoPathOfMc();
            for (var j = 0; j < 3; j++)
            {
                d.CornerName += McUsing.RandomNext(0, 1) == 1 ? "+" : "-";
            }
            d.Rotation = McUsing.RandomNext(0, 1) == 1 ? 120 : -120;
            pl.Add(d);
        }
        return pl;
    }

    public static FreeView_SkewbDiamond Instance
    {
        get { return _instance ?? (_instance = new FreeView_SkewbDiamond()); }
    }

    protected override void AddEvent()
    {
        // Clearing all three collections first makes a repeated call rebuild them instead of
        // appending duplicates.
        SDElementList.Clear();
        StaticReferenceCenterPosGoList.Clear();
        CornerFaceAndSonPDictionary.Clear();
        var refGo = mcRotateManager.McRoot.transform.FindChild("reference");
        for (var i = 0; i < refGo.transform.childCount; i++)
        {
            var face = refGo.transform.GetChild(i);
            if(face.name.Contains("face"))StaticReferenceCenterPosGoList.Add(face.gameObject);
        }
        for (var i = 0; i < mcRotateManager.McRoot.transform.childCount; i++)
        {
            var eleGameObject = mcRotateManager.McRoot.transform.GetChild(i);
            // Everything else under McRoot counts as a puzzle piece; Core and reference are
            // skipped.
            if (!eleGameObject.name.Equals("Core") && !eleGameObject.name.Equals("reference"))
            { 
                SDElementList.Add(new SkewbDiamond.SkewbDiamondSingleElement(eleGameObject.gameObject));
                //以下是把cornerFace添加到dic
                //先拿出cornerFace组成的字典
                if (eleGameObject.name.Contains("Corner"))
                {
                   for (var j = 0; j < eleGameObject.transform.childCount; j++)
                   {
                     var f = eleGameObject.transform.GetChild(j);
                     if (f.name.Contains("face"))
                     {
                        // Same-named faces on different corners share one list, so a key gathers
                        // all corner faces that must meet the same center face.
                        if (CornerFaceAndSonPDictionary.ContainsKey(f.name))
                        {
                            CornerFaceAndSonPDictionary[f.name].Add(new SkewbDiamond.SkewbDiamondSingleElement(f.gameObject));
                        }
                        else
                        {
                           CornerFaceAndSonPDictionary.Add(f.name, new List<SkewbDiamond.SkewbDiamondSingleElement> { new SkewbDiamond.SkewbDiamondSingleElement(f.gameObject) });
                        }
                     }
                   }
                }
            }
        }
    }

    protected override void SetAllRotate()
    {
    }

    protected override void _InitLevel()
    {
        //这里是得到随机转的步骤
        RandomPuzzle();
        // Levels 1 and 2 use their own judges, while -1 and any other id check the whole puzzle;
        // the lambdas run the judge only when called, so it measures positions at that time.
        switch (LevelId)
        {
            case -1:
                JudgeLevelFinish = CheckAllFInish;
                break;
            case 1:
                JudgeLevelFinish = () => LevelFinishAndIssueEvent(LevelOneJudge());
                break;
            case 2:
                JudgeLevelFinish = () => LevelFinishAndIssueEvent(LevelTwoJudge());
                break;
            default:
                JudgeLevelFinish = CheckAllFInish;
                break;
        }
        AddRandomPathToManager();
    }

    public override void RandomPuzzle()
    {
        // Applies 15 random turns straight to the model and appends each to PathOfRandom_list,
        // which is not cleared here, so two calls leave 30 entries.
        for (var i = 0; i < 15; i++)
        {
            var dpoc = CreatSingleRandomDtoPathOfMc();
            iRotateCorner.RotateNoRember(dpoc);
            PathOfRandom_list.Add(dpoc);
        }
    }

    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        // A non-empty material list rebuilds the dictionary from scratch through
        // JudgeMaterialAndAddToDic; an empty one leaves the existing dictionary as it is.
        if (cornerMateralses.Count > 0)
        {
            CornerFaceAndSonPDictionary.Clear();
        }
        cornerMateralses.ForEach(c =>
        {
            var go = mcRotateManager.McRoot.transform.FindChild(c.name);
            var mr = go.GetComponent<MeshRenderer>();
            var matList = new List<Material>();
            c.materals.ForEach(m =>
            {
                // Names containing _CM load from the shared mc_common folder, others from this
                // puzzle's folder under Model/rebuild; a missing material is logged and still
                // added as null, keeping one slot per name.
                var isMCommon = m.Contains("_CM");
                var mcp = (isMCommon ? "mc_common" : McName);
                var route = string.Format("Model/rebuild/Materials/{0}/{1}", mcp, m);
                var mat = Resources.Load<Material>(isMCommon ? "Materials/mc_common/" + m : route);
                if (mat == null) RyDebuger.LogError("找不到" + route);
                matList.Add(mat);
                // Runs once for each non-common material name of the object, each run adding
                // another entry when the object qualifies.
                if (!isMCommon) JudgeMaterialAndAddToDic(go.gameObject);
            });
            mr.materials = matList.ToArray();
        });
    }

    /// <summary>
    /// Builds one scramble move: three signs from RandomIntNoZero, and a rotation equal to that
    /// helper's result times 120, so a result of -1 gives -120.
    /// </summary>
    private DtoPathOfMc CreatSingleRandomDtoPathOfMc()
    {
        var dpoc = new DtoPathOfMc();
        for (var i = 0; i < 3; i++)
        {
            dpoc.CornerName += McUsing.RandomIntNoZero(-1, 1) > 0 ? "+" : "-";
        }
        dpoc.Rotation = McUsing.RandomIntNoZero(-1, 2) * 120;
        return dpoc;
    }

    /// <summary>
    /// 这个函数的目的是用于生成字典
    /// </summary>
    /// <param name="go"></param>
    private void JudgeMaterialAndAddToDic(GameObject go)
    {
        //没有就加
        if (go.name.Contains("face") && go.transform.parent.name.Contains("Corner"))
        {
            // Only a face object whose parent's name holds Corner qualifies; it joins the list
            // under its own name, and the list is created on first sight.
            if (CornerFaceAndSonPDictionary.ContainsKey(go.name))
            {
                CornerFaceAndSonPDictionary[go.name].Add(new SkewbDiamond.SkewbDiamondSingleElement(go.gameObject));
            }
            else
            {
                CornerFaceAndSonPDictionary.Add(go.name, new List<SkewbDiamond.SkewbDiamondSingleElement> { new SkewbDiamond.SkewbDiamondSingleElement(go.gameObject) });
            }
        }
    }

    public override object TryGetData(string key)
    {
        // The key mc_skewb_diamond, the same name passed to the base constructor, returns the face
        // objects for skinning; any other key falls back to the base class.
        switch (key)
        {
            case "mc_skewb_diamond":
                return GetFaceGoLsitForSkin();
            default:
                return base.TryGetData(key);
        }
    }

    private List<GameObject> GetFaceGoLsitForSkin()
    {
        if (FaceGoListForSkin != null && FaceGoListForSkin.Count > 0)//如果已经存在则直接返回
        {
            return FaceGoListForSkin;
        }
        // An empty cache counts as missing, so a puzzle with no faces rebuilds it on every call.
        FaceGoListForSkin = new List<GameObject>();
        foreach (var sdEleList in CornerFaceAndSonPDictionary.Values)//这一步就把corner中的face面都添加进去 //center的face指向了corner
        {
            FaceGoListForSkin.AddRange(sdEleList.Select(ele => ele.OriGo));
        }
        // Each center adds its own child whose name swaps CenterFace for face, so CenterFace5
        // looks up face5; the corner faces were already added from the dictionary.
        foreach (var sdEle in SDElementList.Where(sd => sd.SdElementType == SkewbDiamond.SD_ElementType.Center))
        {
            var face = sdEle.OriGo.transform.FindChild(sdEle.OriGo.name.Replace("CenterFace", "face"));
            FaceGoListForSkin.Add(face.gameObject);
        }
        return FaceGoListForSkin;
    }
    protected override void CleanAllData()
    {
        // The skin cache is cleared before base cleanup so the next request recomputes it from
        // fresh indexing.
        FaceGoListForSkin.Clear();
        base.CleanAllData();
    }

    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {
    }

    public override void ClassicUnActiveOutSidePanel(GameObject gameObject)
    {
    }

    protected override void GetInterFace()
    {
        // RandomPuzzle and SolveWholeMC turn the model through this interface.
        iRotateCorner = mcRotateManager.irRotateCorner;
    }

    public override void CheckAllFInish()
    {
        LevelFinishAndIssueEvent(JudgeIsWholeMcFinish());
    }

    /// <summary>
    /// Solved when, for every center, each corner face of the matching name sits about 61.77 from
    /// that center's SonPGo with tolerance argument 5; the first miss returns false, a center with
    /// no dictionary entry throws, and no centers at all gives true.
    /// </summary>
    private bool JudgeIsWholeMcFinish()
    {
        var centerEleList = SDElementList.Where(sd => sd.SdElementType == SkewbDiamond.SD_ElementType.Center).ToList();
        foreach (var centerEle in centerEleList)//循环中心Ele列表
        {
            //拿出CenterFace对应的Dic-List
            var faceName = centerEle.OriGo.name.Replace("CenterFace", "face");
            if (!CornerFaceAndSonPDictionary.ContainsKey(faceName)) throw new Exception(string.Format("物体【{0}】并不能合成中心面名", centerEle.OriGo.name));
            var istList = CornerFaceAndSonPDictionary[faceName];
            foreach (var sImg in istList)
            {
                //距离中心距离是否正确
                var dis = Vector3.Distance(sImg.SonPGo.transform.position, centerEle.SonPGo.transform.position);
                if (!McUsing.FloatEqual(dis, CENTER_TO_CORNER__SHORT_DISTANCE,5f)) return false;
            }
        }
        return true;
    }


    protected override void SolveWholeMC()
    {
        // Copying into a new list leaves ActuallyInitPathList out of whatever MakeReverseMcPath
        // does with it; the initial scramble moves come first and, unless the
        // IsThisInclusionPlayPath flag in ExtraData is true, the player's moves follow them.
        var dpoList = new List<DtoPathOfMc>();
        dpoList.AddRange(mcRotateManager.ActuallyInitPathList);
        var IsThisInclusionPlayPath = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IsThisInclusionPlayPath");
        if (!IsThisInclusionPlayPath)
            dpoList.AddRange(PathOfPlay_list);
        McUsing.MakeReverseMcPath(dpoList, iRotateCorner.RotateNoRember);
    }

    /// <summary>
    /// 判断第一面的关卡
    /// </summary>
    /// <returns></returns>
    private bool LevelOneJudge()
    {
        //拿出中心的vector //其实实际代码不会判断这么多，就只要检查是否和面相接即可
        var centerVec = SDElementList.Find(sd => sd.SdElementType == SkewbDiamond.SD_ElementType.Center && sd.OriGo.name.Equals("CenterFace5")).SonPGo.transform.position;
        // Every face name is measured against CenterFace5, whose absence makes Find return null
        // and the SonPGo access throw: a name with three corner entries must sit about 61.77 away
        // and one with two about 73.8, with tolerance argument 2, and any other count fails.
        foreach (var pair in CornerFaceAndSonPDictionary)
        {
            float distance;
            if (pair.Value.Count == 2)
                distance = CENTER_TO_CORNER__MID_DISTANCE;
            else if (pair.Value.Count == 3)
                distance = CENTER_TO_CORNER__SHORT_DISTANCE;
            else
            {
                RyDebuger.LogError("蜜汁错误List的个数不对？");
                return false;
            }
            //循环判断其中的sone 在众多情况下因为有的时候旋转会合并的原理，会有一样的OriGo的情况，切勿绘画改成字典的方式
            var sonList = pair.Value;
            foreach (var oEle in sonList)
            {
                if (!McUsing.JudgeVector3DistanceTo(oEle.SonPGo.transform.position, centerVec, distance, 2f))
                {
                    var dis = Vector3.Distance(oEle.SonPGo.transform.position, centerVec);
                    RyDebuger.LogError(string.Format("【{0}=>{1}】到中心的距离超出预计，距离【{2}】，标准【{3}】", oEle.OriGo.transform.parent.name + "_" + oEle.OriGo.name, "face5", dis, distance));
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 判断第二面的关卡
    /// </summary>
    /// <returns></returns>
    private bool LevelTwoJudge()
    {
        //暂时先差face5的，没试过其他面
        //拿出中心的vector //其实实际代码不会判断这么多，就只要检查是否和面相接即可
        var centerVec = SDElementList.Find(sd => sd.SdElementType == SkewbDiamond.SD_ElementType.Center && sd.OriGo.name.Equals("CenterFace5")).SonPGo.transform.position;
        // Only face5 is measured against the CenterFace5 position, at SHORT distance with
        // tolerance 2; every other face name instead checks that its corner faces are
        // CORNER_TO_CORNER apart from one entry to the next.
        foreach (var pair in CornerFaceAndSonPDictionary)
        {
            if (pair.Key == "face5")
            {
                foreach (var ssList in pair.Value)
                {
                    var dis = Vector3.Distance(ssList.SonPGo.transform.position, centerVec);
                    if (!McUsing.FloatEqual(dis, CENTER_TO_CORNER__SHORT_DISTANCE, 2))
                    {
                        RyDebuger.LogError(string.Format("中心面判断出错！【{0}】到中心面距离：【{1}】，标准是{2}", ssList.OriGo.transform.parent.name, dis, CENTER_TO_CORNER__SHORT_DISTANCE));
                        return false;
                    }
                }
            }
            else
            {
                    // With three entries the pairs are 0-1, 1-2 and 2-0; with one entry the
                    // element is paired with itself at distance 0.
                    for (var i = 0; i < pair.Value.Count; i++)
                    {
                        var v1 = pair.Value[i].SonPGo.transform.position;
                        //i为最后一个的时候判断i + 1 = 0 
                        var v2 = pair.Value[(i + 1) % pair.Value.Count].SonPGo.transform.position;
                        if (!McUsing.JudgeVector3DistanceTo(v1, v2, CORNER_TO_CORNER_SHORT_DISTANCE, 2f))
                        {
                            // The SonPGo's grandparent and parent names identify the two pieces in
                            // the error log.
                            var stName = pair.Value[i].SonPGo.transform.parent.parent.name + "_" + pair.Value[i].SonPGo.transform.parent.name;
                            var edName = pair.Value[(i + 1) % pair.Value.Count].SonPGo.transform.parent.parent.name + "_" + pair.Value[(i + 1) % pair.Value.Count].SonPGo.transform.parent.name;
                            var dis = Vector3.Distance(v1, v2);
                            RyDebuger.LogError(string.Format("其他面判错，【{0}】,【{1}=>{2}】距离【{3}】，标准【{4}】", pair.Key,stName, edName, dis, CORNER_TO_CORNER_SHORT_DISTANCE));
                            return false;
                        }
                    }
            }
        }
        return true;
    }
    protected override bool StrictMcFinishJudge()
    {
        //先拿出中心的ListGo
        var centerGoList = SDElementList.Where(sd => sd.SdElementType == SkewbDiamond.SD_ElementType.Center).Select(ele => ele.SonPGo).ToList(); //拿出Center的SonPGo
        // The first center's up vector is the reference, and every center's up must be within 15
        // degrees of it; with no centers, indexing [0] throws.
        var upVector = centerGoList[0].transform.up;
        //判断所有center的是不是up向量都和0面的相同
        return centerGoList.All(go => Vector3.Angle(upVector, go.transform.up) < 15f);
    }
}
