/*
 * Runs the Megaminx free-play scene as a per-thread singleton. It scans the puzzle hierarchy under
 * the rotate manager's root into three lookups: center faces with their reference points, the
 * marker spheres of every other face grouped by face name, and face objects grouped by texture
 * name. Level setup scrambles the puzzle instantly through the rotate-corner interface and picks a
 * finish check. One check measures each marker's distance to its center's reference point. The
 * other repeats that measurement for each texture group. Painting can rebuild the texture
 * grouping, and Close or a fresh AddEvent scan clears the lookups.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Mc.AbsBaseClass;
using Megaminx;
using Velmelor.Frame;
using Rycommon.Debug;
using Rycommon.Event;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;



/// <summary>
/// 十二面体专用自由场景
/// </summary>
public class FreeView_Megaminx : AbsMcFreeViewBase
{
    /// <summary>
    /// Each thread keeps its own instance, created lazily by Instance.
    /// </summary>
    [ThreadStatic]
    private static FreeView_Megaminx _instance;

    /// <summary>
    /// 中心点 到 角的长距离
    /// </summary>
    public const float CENTER_TO_CORNER_LONG_DISTANCE = 35.238f;

    /// <summary>
    /// 中心点 到 角的短距离
    /// </summary>
    public const float CENTER_TO_CORNER_SHORT_DISTANCE = 24.6f;

    /// <summary>
    /// 中心点 到 边的长距离
    /// </summary>
    public const float CENTER_TO_EDGE_LONG_DISTANCE = 32.135f;

    /// <summary>
    /// 中心点 到 边的短距离
    /// </summary>
    public const float CENTER_TO_EDGE_SHORT_DISTANCE = 19.901f;

    /// <summary>
    /// key = 中心块F的名字，value =  F和p的实例
    /// </summary>
    public Dictionary<string, StaticCenterFaceAndSonP> CenterFaceDictionary = new Dictionary<string, StaticCenterFaceAndSonP>();

    /// <summary>
    /// key = 材质名，值为 相同名材质的物体
    /// </summary>
    private Dictionary<string, List<GameObject>> SameMaterialsDic = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// key = 中心块F的名字，value = 属于中心块的所有物体
    /// </summary>
    public Dictionary<string, List<GameObject>> FaceDictionary = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Built on first request by GetFaceGoListForSkin and reused until CleanAllData empties it.
    /// </summary>
    private List<GameObject> FaceGoListForSkin = new List<GameObject>();

    private FreeView_Megaminx()
        : base("mc_megaminx")
    {
        // Passes the internal name "mc_megaminx", which PaintAllCorner uses as McName for material
        // folders and which TryGetData also answers to.
        mcRotateManager.isMcUDL = false;
    }

    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        List<DtoPathOfMc> PathList = new List<DtoPathOfMc>();

        for (int i = 0; i < num; i++)
        {
            DtoPathOfMc ePathOfMc = new DtoPathOfMc();

            // An index below 10 gives "face0" to "face9", 11 gives "faceX", and any other value
            // gives "faceY".
            int index = McUsing.RandomNext(0, 11);

            ePathOfMc.CornerName = "face" + (index < 10 ? index.ToString() : index == 11 ? "X" : "Y");

            // A draw of 1 means +72 degrees, and anything else means -72, a fifth of a turn either
            // way.
            ePathOfMc.Rotation = McUsing.RandomNext(0, 1) == 1 ? 72 : -72;

            PathList.Add(ePathOfMc);
        }

        return PathList;
    }

    public static FreeView_Megaminx Instance
    {
        get
        {
            // Lazy creation on first access. The constructor is private, so this is the only way
            // to obtain the scene object.
            return _instance ?? (_instance = new FreeView_Megaminx());
        }
    }

    private void CleanDic()
    {
        FaceDictionary.Clear();
        CenterFaceDictionary.Clear();
        SameMaterialsDic.Clear();
    }

    protected override void _InitLevel()
    {
        // Level 6 scrambles and then requires the exact geometric check. Level 0 skips the
        // scramble but uses the same check. Every other level scrambles and judges by texture
        // grouping.
        switch (LevelId)
        {
            case 6:
                RandomPuzzle();
                RyDebuger.LogError("完整无变更魔方原版判断");
                JudgeLevelFinish =new System.Action(CheckAllFInish);
                break;
            case 0:
                JudgeLevelFinish = new System.Action(CheckAllFInish);
                break;
            default:
                RandomPuzzle();
                RyDebuger.LogError("使用真·颜色判断是否完成");
                JudgeLevelFinish = new System.Action(LevelJudge);
                break;
        }

        // Runs for every level, after any scramble has been added to PathOfRandom_list.
        AddRandomPathToManager();
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    protected override void AddEvent()
    {
        // Clearing first keeps a repeated scan from appending duplicate markers to FaceDictionary.
        CleanDic();
        //遍历
        ReadForDic(mcRotateManager.McRoot);
    }

    /// <summary>
    /// 十二面体特有的打乱
    /// </summary>
    public override void RandomPuzzle()
    {
        // Keys come from the scan in ReadForDic, so AddEvent must have filled CenterFaceDictionary
        // first, or keys[index] has nothing to index.
        List<string> keys = CenterFaceDictionary.Keys.ToList();

        for (int i = 0; i < 50; i++)
        {
            int index = McUsing.RandomNext(0, 11);

            // The move count r is nonzero, so the rotation is a multiple of 72. For example, r =
            // -2 gives -144 degrees.
            int r = McUsing.RandomIntNoZero(-2, 2);

            DtoPathOfMc ePathOfMc = new DtoPathOfMc
            {
                CornerName = keys[index],
                Rotation = r * 72
            };

            // Applies the turn at once, with no animation, so the puzzle is already scrambled when
            // the level appears.
            iRotateCorner.RotateNoRember(ePathOfMc);

            PathOfRandom_list.Add(ePathOfMc);
        }
    }

    /// <summary>
    /// 无需变化魔方的特殊处理
    /// </summary>
    public override void CheckAllFInish()
    {   
        LevelFinishAndIssueEvent(JudgeWholeMcFinish());
    }

    protected override void SolveWholeMC()
    {
        // Starts with the moves actually applied during the initial path, then adds the player's
        // moves. The combined list is handed to MakeReverseMcPath together with the instant
        // RotateNoRember.
        List<DtoPathOfMc> inversePathList = new List<DtoPathOfMc>();
        inversePathList.AddRange(mcRotateManager.ActuallyInitPathList);

        // When the extra-data flag "IsThisInclusionPlayPath" is true, the player's moves are left
        // out of the list.
        bool inclusion = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IsThisInclusionPlayPath");

        if (!inclusion)
        {
            inversePathList.AddRange(PathOfPlay_list);
        }

        McUsing.MakeReverseMcPath(inversePathList, iRotateCorner.RotateNoRember);
    }

    protected override void GetInterFace()
    {
        iRotateCorner = mcRotateManager.irRotateCorner;
    }

    /// <summary>
    /// Left empty: nothing is set up here for the Megaminx.
    /// </summary>
    protected override void SetAllRotate()
    {
    }

    public override void Close()
    {
        CleanDic();
    }

    public override void ClassicUnActiveOutSidePanel(GameObject gameObject)
    {

    }

    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {
        
    }

    /// <summary>
    /// 给魔方贴图
    /// </summary>
    /// <param name="cornerMateralses">材质列表</param>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        // An empty list leaves the existing texture grouping untouched. Otherwise the grouping is
        // rebuilt only from the materials applied here.
        if (cornerMateralses.Count > 0)
        {
            SameMaterialsDic.Clear();
        }

        cornerMateralses.ForEach(c =>
        {
            // Each entry names a direct child of the puzzle root whose renderer receives the
            // listed materials.
            Transform t1 = mcRotateManager.McRoot.transform.FindChild(c.name);

            MeshRenderer m = t1.GetComponent<MeshRenderer>();

            List<Material> MList = new List<Material>();

            c.materals.ForEach(m1 =>
            {
                bool isComm = m1.Contains("_CM");

                // Names containing "_CM" load from the shared "Materials/mc_common/" folder.
                // Others load from "Model/rebuild/Materials/<McName>/". Only the second path
                // appears in the not-found log.
                string whichPanel = isComm ? "mc_common" : McName;

                string path = string.Format("Model/rebuild/Materials/{0}/{1}", whichPanel, m1);

                Material mat = Resources.Load<Material>(isComm ? "Materials/mc_common/"+m1 : path);

                if (mat == null)
                {
                    RyDebuger.LogError("找不到" + path);
                }

                MList.Add(mat);

                //将物体加入材质分组便于识别面与面上物体的关系
                if (!isComm)
                {
                    // Groups by the loaded texture's name, not by the material name, so materials
                    // sharing a texture end up in one group.
                    JudgeMaterialAndAddToDic(t1.gameObject, mat.mainTexture.name);
                }
            });

            // Replaces the renderer's whole material array in the order the names were listed.
            m.materials = MList.ToArray();
        });

    }

    public override object TryGetData(string key)
    {
        switch (key)
        {
            // Callers asking for "mc_megaminx" get the list of skinnable face objects. Every other
            // key falls through to the base class.
            case "mc_megaminx":
                return GetFaceGoListForSkin();

            default:
                return base.TryGetData(key);
        }
    }

    private List<GameObject> GetFaceGoListForSkin()
    {
        // A non-empty cached list is returned as is. Changes to the dictionaries are not picked up
        // until CleanAllData clears the list.
        if (FaceGoListForSkin != null && FaceGoListForSkin.Count > 0)
            return FaceGoListForSkin;
        
        FaceGoListForSkin = new List<GameObject>();

        // Center faces come first. After them come the parents of the collected "p" markers, which
        // are the non-center face objects themselves.
        FaceGoListForSkin.AddRange(CenterFaceDictionary.Values.Select(el => { return el.CenterFace; }));
        foreach(List<GameObject> each in FaceDictionary.Values)
        {
            FaceGoListForSkin.AddRange(each.Select(go => { return go.transform.parent.gameObject; }));
        }

        return FaceGoListForSkin;
    }

    protected override void CleanAllData()
    {
        FaceGoListForSkin.Clear();
        base.CleanAllData();
    }

    /// <summary>
    /// 遍历子物体
    /// </summary>
    /// <param name="go"></param>
    private void ReadForDic(GameObject go)
    {
        // Depth-first walk over the whole subtree. Every child is visited, and any child with
        // children is recursed into after it is processed.
        int c = go.transform.childCount;

        if (c > 0)
        {
            for (int i = 0; i < c; i++)
            {
                Transform t = go.transform.GetChild(i);

                // Face objects under the "Refrence" node are skipped, so the reference points are
                // never mistaken for puzzle faces.
                if (t.name.Contains("face") && (!t.parent.name.Equals("Refrence")))
                {
                    // Faces without a MeshRenderer are still registered below. They just get no
                    // texture group.
                    MeshRenderer m = t.GetComponent<MeshRenderer>();
                    if (m != null)
                    {
                        //将物体加入材质分组便于识别面与面上物体的关系
                        string tName = m.material.mainTexture.name;

                        //首先判断是不是_cm
                        if (!tName.Contains("_CM"))
                        {
                            JudgeMaterialAndAddToDic(t.gameObject, tName);
                        }
                    }

                    // A face whose parent is a center piece is stored once per face name. A later
                    // face with the same name is ignored.
                    if (t.parent.name.Contains("Center"))
                    {
                        if (!CenterFaceDictionary.ContainsKey(t.name))
                        {
                            CenterFaceDictionary.Add(t.name, new StaticCenterFaceAndSonP(t.gameObject));
                        }
                    }
                    else
                    {
                        //获取该面上的那个作为面中心的球体
                        GameObject goOnFace = t.FindChild("p").gameObject;

                        // Every other face contributes its child "p" marker sphere to the list for
                        // its face name. One face name therefore collects the markers from all the
                        // edge and corner faces showing that face.
                        if (FaceDictionary.ContainsKey(t.name))
                            FaceDictionary[t.name].Add(goOnFace);
                        else
                            FaceDictionary.Add(t.name, new List<GameObject> { goOnFace });
                    }
                }

                if (t.transform.childCount > 0)
                {
                    ReadForDic(t.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// 判断材质并且加入字典
    /// </summary>
    /// <param name="go"></param>
    /// <param name="tName"></param>
    private void JudgeMaterialAndAddToDic(GameObject go, string tName)
    {
        // Textures containing "_CM" are never grouped. This repeats the check callers already
        // make, so direct calls are covered too.
        if (tName.Contains("_CM"))
            return;

        if (SameMaterialsDic.ContainsKey(tName))
            SameMaterialsDic[tName].Add(go);
        else
            SameMaterialsDic.Add(tName, new List<GameObject> { go });
    }

    /// <summary>
    /// 判断整个魔方是否完成（判断距离）
    /// </summary>
    /// <returns></returns>
    private bool JudgeWholeMcFinish()
    {
        // Counts the faces whose markers all passed.
        int num = 0;

        // Each face name in FaceDictionary must also be a key in CenterFaceDictionary, or the
        // lookup below throws.
        foreach (KeyValuePair<string, List<GameObject>> each in FaceDictionary)
        {
            //获取这个面的center 的 p 的位置
            Vector3 sonPPosition = CenterFaceDictionary[each.Key].SonPPosition;

            // A marker's grandparent is the piece that owns it. Its name decides whether the
            // marker is on a center, an edge or a corner.
            foreach (GameObject goSon in each.Value)
            {


                //egde or corner 
                string name = goSon.transform.parent.parent.name;

                if (name.Contains("Center"))
                {

                    continue;
                }

                //求出每个小球到面中心的距离
                float distance = Vector3.Distance(goSon.transform.position, sonPPosition);


                // An edge marker must lie near the 19.901 edge distance from its face's reference
                // point, and a corner marker near 24.6. Both use McUsing.FloatEqual with 2f. A
                // single miss fails the whole check.
                if (name.Contains("Edge"))
                {
                    if (!McUsing.FloatEqual(distance, CENTER_TO_EDGE_SHORT_DISTANCE, 2f))
                    {
                        return false;
                    }
                }
                else if (name.Contains("Corner"))
                {
                    if (!McUsing.FloatEqual(distance, CENTER_TO_CORNER_SHORT_DISTANCE, 2f))
                    {

                        return false;
                    }
                }
            }

            // Once eleven faces have passed, the method returns true without visiting any
            // remaining face.
            num++;

            if (num == 11)
            {

                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// 判断同一面上物体是不是同一种材质
    /// </summary>
    /// <returns></returns>
    private bool JudgeSameFaceMaterial()
    {
        foreach (var each in SameMaterialsDic)
        {
            // Groups with a single object are not checked.
            if (each.Value.Count > 1)
            {
                // The group's first object name is used as the center key. This relies on face
                // objects being named like the center they match, such as "face3".
                Vector3 v = CenterFaceDictionary[each.Value[0].name].SonPPosition;

                // Center faces are skipped. Objects under an "Edge" parent are held to the edge
                // distance, and all others to the corner distance, each with 2f passed to
                // McUsing.JudgeVector3DistanceTo.
                foreach (var go in each.Value.Where(g => { return !g.transform.parent.name.Contains("Center"); }))
                {
                    Vector3 v1 = McUsing.GetSonP_Posstion(go);

                    if (!McUsing.JudgeVector3DistanceTo(v1, v, go.transform.parent.name.Contains("Edge") ? CENTER_TO_EDGE_SHORT_DISTANCE : CENTER_TO_CORNER_SHORT_DISTANCE, 2f))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    private void LevelJudge()
    {
        // Reports the texture-group result through the same finish path that CheckAllFInish uses.
        LevelFinishAndIssueEvent(JudgeSameFaceMaterial());
    }

}
