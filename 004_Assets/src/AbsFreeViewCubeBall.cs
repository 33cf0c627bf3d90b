/*
 * Runs a free-view cube-ball puzzle: it collects the "face" children of every rotating corner
 * block, builds random rotation paths, paints materials onto faces, and tests solved states at
 * several levels. Init fills CornerSoneFaceDictionary from mcRotateManager's corners, and
 * SonFaceList flattens it on demand. PaintAllCorner assigns materials and then rebuilds cubeBase,
 * which sorts corners by how many non-default-material faces they carry. LevelOne to LevelFive
 * query cubeBase for single-face groups and two-face prism groups and test them with
 * isFaceOnSamePlane and CheckSingleFaceInPrism, so cubeBase must be built before any level check.
 * Positions are compared through each face's "p" child or parent transform, with tolerances of 1
 * and 0.5 world units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Implement;
using Implement.Mc;
using AbsBaseClass = Implement.Mc.AbsBaseClass;
using Rycommon;
using Rycommon.Debug;
using Velmelor.Frame;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// AxisX, AxisY and AxisZ are public and not assigned here; RandomV3 returns them, so they must be
/// set before any random path is generated.
/// </summary>
public abstract class AbsFreeViewBallCube : AbsMcFreeViewBase
{
    public Vector3 AxisZ;
    public Vector3 AxisX;
    public Vector3 AxisY;

    //六个面中心点 p 的位置，AxisX/Y/Z 由它们算出
    protected Vector3 FrontPos, BackPos, LeftPos, RightPos, TopPos, BottomPos;

    protected Vector3 DirectionA;
    protected Vector3 DirectionB;
    protected Vector3 DirectionC;
    protected Vector3 DirectionD;
    protected Vector3 DirectionE;
    protected Vector3 DirectionF;

    /// <summary>
    /// key是角corner的Name，value是这个corner下的p的list
    /// </summary>
    protected Dictionary<string, List<GameObject>> CornerSoneFaceDictionary;

    /// <summary>
    /// Backing cache for SonFaceList; GetCornerSonFace empties it so that the next read rebuilds it
    /// from the new dictionary.
    /// </summary>
    private List<GameObject> _SonFaceGameObjects;

    /// <summary>
    /// For the isTwoGoSonPos checks, two coordinates match only when their difference is strictly
    /// below 1; for example 2.4 and 3.3 match, while 2.4 and 3.5 do not.
    /// </summary>
    protected const float FloatEqualTolerance = 1f;

    protected List<GameObject> StrictJudgeList = new List<GameObject>();

    /// <summary>
    /// Stays null until InitCornerAndSonFaceNoDefaultMaterialDic runs, and every Level method
    /// dereferences it.
    /// </summary>
    protected AbsFreeViewBallCube.CubeBase cubeBase;

    /// <summary>
    /// Maps a face child name to every face object with that name across all corners;
    /// InitAllFaceToDic fills it and CheckWholeMcFinish reads it.
    /// </summary>
    public Dictionary<string, List<GameObject>> SixFaceDic = new Dictionary<string, List<GameObject>>();

    public AbsFreeViewBallCube(string mcName)
        : base(mcName)
    {
    }

    /// <summary>
    ///     获取所有小面块
    /// </summary>
    private List<GameObject> SonFaceList           
    {
            get
            {
                // Rebuilds when the cache is missing, when it is empty, or when any entry compares
                // equal to null (for example a destroyed Unity object). CornerSoneFaceDictionary
                // must already exist, so Init has to run before the first read.
                if (this._SonFaceGameObjects == null    
            || this._SonFaceGameObjects.Any(go => go == null)    
            || this._SonFaceGameObjects.Count == 0)                                                
                {
                    this._SonFaceGameObjects = new List<GameObject>();
                    foreach (List<GameObject> ps in this.CornerSoneFaceDictionary.Values)
                    {
                        this._SonFaceGameObjects.AddRange(ps);
                    }
                }
                return this._SonFaceGameObjects;
            }
    }

    /// <summary>
    /// Picks an axis from a random integer: 0 gives AxisZ, 1 gives AxisX and 2 gives AxisY. Any
    /// other value logs an error and returns Vector3.zero.
    /// </summary>
    protected virtual Vector3 RandomV3()
    {
        switch (McUsing.RandomNext(0, 2))
        {
            case 1:
                return AxisX;
            case 2:
                return AxisY;
            case 0:
                return AxisZ;
            default:
                RyDebuger.LogError("随机选轴时返回了零");
                return Vector3.zero;
        }
    }


    /// <summary>
    /// Only the key "CubeSeries" is answered, with the cached face list itself rather than a copy,
    /// so a caller that edits it changes SonFaceList; every other key returns null.
    /// </summary>
    public override object TryGetData(string key)
    {
        switch (key)
        {
            case "CubeSeries":
                return CubeSeriesGetFaceGameObjects();
            default:
                return null;
        }
    }

    protected override void CleanAllData()
    {
        base.CleanAllData();
        // StrictJudgeList is emptied after the base clean-up.
        StrictJudgeList.Clear();
    }

    private List<GameObject> CubeSeriesGetFaceGameObjects()
    {
        return SonFaceList;
    }

    /// <summary>
    /// Base initialisation runs first, then the corner-to-faces map is rebuilt from
    /// mcRotateManager.McRotateDictionary.
    /// </summary>
    public override void Init()
    {
        base.Init();
        //将CornerAndSonF添加到获取NP的容器里
        GetCornerSonFace();
    }

    /// <summary>
    /// 将corner块下面所有名字带"face"的物体加入到获取其p的容器中。
    /// </summary>
    private void GetCornerSonFace()
    {
        // Resets the flat cache. An empty list makes SonFaceList rebuild from the fresh dictionary
        // on its next read.
        if (this._SonFaceGameObjects == null)
        {
            this._SonFaceGameObjects = new List<GameObject>();
        }
        else
        {
            this._SonFaceGameObjects.Clear();
        }
        //CornerSoneFaceDictionary:key是子块corner的名字，value是一个存有多个p的容器list
        CornerSoneFaceDictionary = new Dictionary<string, List<GameObject>>();


        //McRotateDictionary:key是每个块的name(每三个块会有相同的名字)，value是每个块上的所有等信息
        //GameObject:即MC_corner0111
        foreach (var corner in mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner))
        {
            // Corner names must be unique across McRotateDictionary values; a repeated name throws
            // instead of merging the face lists.
            if (!CornerSoneFaceDictionary.ContainsKey(corner.name))
            {
                CornerSoneFaceDictionary.Add(corner.name, McUsing.GetChildGoList(corner, go => go.name.Contains("face")));
            }
            else
            {
                throw new Exception(string.Format("重名！【{0}】", corner.name));
            }
        }
    }
    /// <summary>
    ///     根据一些数据创建一个Dto类型
    /// </summary>
    /// <param name="name">角块的名字</param>
    /// <param name="rotation">旋转规则</param>
    /// <returns></returns>
    protected DtoPathOfMc CreatDtoPathOfMc(string name, Vector3 axis, int rotation)
    {
        // The combined name is the corner name, an equals sign, and the axis formatted by
        // Vector3.ToString; for example "MC_corner000=(1.0, 0.0, 0.0)".
        string cornerName = string.Format("{0}={1}", name, axis);
        DtoPathOfMc dtoModel = new DtoPathOfMc {CornerName = cornerName, Rotation = rotation};
        return dtoModel;
    }


    /// <summary>
    /// Overload for an already combined "name=axis" string.
    /// </summary>
    protected DtoPathOfMc CreatDtoPathOfMc(string wholeName, int rotation)
    {
        DtoPathOfMc dtoModel = new DtoPathOfMc {CornerName = wholeName, Rotation = rotation};
        return dtoModel;
    }

    /// <summary>
    /// 给魔方添加路径
    /// </summary>
    protected void BallRandom(int times)
    {
        // Each move is applied through RotateNoRember and collected in PathOfRandom_list, which
        // keeps the scramble apart from the player's moves.
        List<DtoPathOfMc> dtoPathOfMcList = BallRandomUsing(times);
        dtoPathOfMcList.ForEach(delegate(DtoPathOfMc item)
        {
            iRotateCorner.RotateNoRember(item);
            PathOfRandom_list.Add(item);
        });
    }


    /// <summary>
    /// 当指定times和转动方向等数据后可使用该方法获取Dto类， 已经在运行中无需手动转换了
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    protected List<DtoPathOfMc> BallRandomUsing(int num)
    {
        // Each step independently picks an axis, a corner from this snapshot of corners, and a
        // rotation, so the same corner may repeat.
        List<AbsBaseClass.CornerDetail> cornerList = mcRotateManager.McRotateDictionary.Values.ToList();
        int cornerCount = cornerList.Count;

        List<DtoPathOfMc> dtoPathOfMcList = new List<DtoPathOfMc>();

        for (int i = 0; i < num; i++)
        {
            Vector3 axis = RandomV3();
            AbsBaseClass.CornerDetail detailRandom = cornerList[McUsing.RandomNext(0, cornerCount - 1)];
            // The nonzero random integer is scaled to quarter turns; for example -1 gives -90 and
            // 1 gives 90.
            int rotation = McUsing.RandomIntNoZero(-1, 2)*90;
            DtoPathOfMc dtoModel = CreatDtoPathOfMc(detailRandom.Corner.name, axis, rotation);
            dtoPathOfMcList.Add(dtoModel);
        }
        return dtoPathOfMcList;
    }

    /// <summary>
    /// Gathers the initial path and, unless the ExtraData flag IsThisInclusionPlayPath is true,
    /// appends the play path after it. MakeReverseMcPath then drives RotateNoRember over the
    /// combined list.
    /// </summary>
    protected void RollBackWholePath()
    {
        List<DtoPathOfMc> wholePath = new List<DtoPathOfMc>();
        wholePath.AddRange(mcRotateManager.ActuallyInitPathList);
        var IsThisInclusionPlayPath = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("IsThisInclusionPlayPath");
        if (!IsThisInclusionPlayPath)
        {
            wholePath.AddRange(PathOfPlay_list);
        }
        McUsing.MakeReverseMcPath(wholePath, iRotateCorner.RotateNoRember);
    }

    /// <summary>
    /// 判断面数是否在同一平面上
    /// </summary>
    /// <param name="faceList">要判断的面列表</param>
    /// <returns></returns>
    protected bool isFaceOnSamePlane(List<GameObject> faceList)
    {
        // Takes the first face's p position, chooses the axis with the largest absolute component,
        // and requires every other face's p value on that axis to match within
        // FloatEqualTolerance. For example, a first p of (0.2, 3.1, -0.5) selects Y, and a face at
        // y 2.6 passes. faceList must hold at least one element.
        Vector3Direction curDir = Vector3Direction.None;
        float curFLoat = 0f;

        //随便取其中一个平面数的位置
        var standP = McUsing.GetSonP_Posstion(faceList[0]);
        McUsing.ForEach(standP, x =>
        {
            float t = Mathf.Abs(x);
            // The strict comparison keeps the earlier axis when two components tie.
            if (t > curFLoat)
            {
                curFLoat = t;
                curDir = Vector3Direction.X;
            }
        }, y =>
        {
            float t = Mathf.Abs(y);
            if (t > curFLoat)
            {
                curFLoat = t;
                curDir = Vector3Direction.Y;
            }
        }, z =>
        {
            float t = Mathf.Abs(z);
            if (t > curFLoat)
            {
                curFLoat = t;
                curDir = Vector3Direction.Z;
            }
        });
        // Reached only when every component of the first p position is zero.
        if (curDir == Vector3Direction.None)
        {
            throw new Exception("严重错误这个块并找不出最大距离");
        }
        int faceCount = faceList.Count;
        float oldDirValue = McUsing.GetDirection(standP, curDir);
        for (int i = 1; i < faceCount; i++)
        {
            float curDirValue = McUsing.GetDirection(McUsing.GetSonP_Posstion(faceList[i]), curDir);
            if (!McUsing.FloatEqual(curDirValue, oldDirValue, FloatEqualTolerance))
            {
                return false;
            }
        }
        return true;
    }

    private float GetX(Vector3 v)
    {
        return v.x;
    }

    private float GetY(Vector3 v)
    {
        return v.y;
    }

    private float GetZ(Vector3 v)
    {
        return v.z;
    }

    /// <summary>
    /// 当前的go的P与传入的go的P是否x轴位置相等
    /// </summary>
    /// <param name="go"></param>
    /// <param name="otherGo"></param>
    /// <returns></returns>
    protected virtual bool isTwoGoSonPosXEqual(GameObject Go, GameObject otherGo)
    {
        // Compares the world x of the two objects' parent transforms rather than the objects
        // themselves, so both must have a parent.
        if (Mathf.Abs(Go.transform.parent.position.x - otherGo.transform.parent.position.x) < FloatEqualTolerance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 当前的go的P与传入的go的P是否Y轴位置相等
    /// </summary>
    /// <param name="go"></param>
    /// <param name="otherGo"></param>
    /// <returns></returns>
    protected virtual bool isTwoGoSonPosYEqual(GameObject Go, GameObject otherGo)
    {
        // Same test as the x version, on the parents' world y.
        if (Mathf.Abs(Go.transform.parent.position.y - otherGo.transform.parent.position.y) < FloatEqualTolerance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 当前的go的P与传入的go的P是否Z轴位置相等
    /// </summary>
    /// <param name="go"></param>
    /// <param name="otherGo"></param>
    /// <returns></returns>
    protected virtual bool isTwoGoSonPosZEqual(GameObject Go, GameObject otherGo)
    {
        // Same test as the x version, on the parents' world z.
        if (Mathf.Abs(Go.transform.parent.position.z - otherGo.transform.parent.position.z) < FloatEqualTolerance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 将所有的面位置信息初始化到字典中
    /// </summary>
    protected void InitAllFaceToDic()
    {
        // Clearing first keeps repeated calls from appending duplicate face objects.
        SixFaceDic.Clear();
        //循环全部的值
        mcRotateManager.McRotateDictionary.Values.ToList().ForEach(cD =>
        {
            int cCount = cD.Corner.transform.childCount;
            for (int i = 0; i < cCount; i++)
            {
                Transform cChild = cD.Corner.transform.GetChild(i);
                // Only children whose names contain "face" are grouped; other children of a corner
                // are ignored.
                if (!cChild.name.Contains("face"))
                {
                    continue;
                }
                // Faces from different corners that share a child name, such as "face0", land in
                // one list.
                if (this.SixFaceDic.ContainsKey(cChild.name))
                {
                    this.SixFaceDic[cChild.name].Add(cChild.gameObject);
                }
                else
                {
                    this.SixFaceDic.Add(cChild.name, new List<GameObject> {cChild.gameObject});
                }
            }
        });
    }

    /// <summary>
    /// 验证整个魔方是否达成
    /// </summary>
    protected bool CheckWholeMcFinish()
    {
        // An empty SixFaceDic makes All return true, so InitAllFaceToDic must run before this
        // check.
        return this.SixFaceDic.Values.All(this.isFaceOnSamePlane);
    }

    /// <summary>
    /// 给整体着色
    /// </summary>
    /// <param name="cornerMateralses"></param>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        // Each entry name holds a corner key and a face child name joined by "~". The corner key
        // must exist in faceMaterialsDictionary.
        cornerMateralses.ForEach(delegate(McUsing.CornerMaterals c)
        {
            //例子："MC_corner000~face0"   c.name.Split('~')
            string[] mp = c.name.Split('~');

            //着色的目标物体
            MeshRenderer faceRenderer = faceMaterialsDictionary[mp[0]].transform.FindChild(mp[1]).GetComponent<MeshRenderer>();

            List<Material> materials = new List<Material>();
            c.materals.ForEach(delegate(string m)
            {
                // A name containing "_CM" loads from the shared folder; for example "block168_CM"
                // resolves to "Materials/mc_common/block168_CM", while other names use this
                // puzzle's McName folder.
                var packageName = m.Contains("_CM") ? "mc_common" : McName;
                //例子"Materials/"(根据m的特征判断他是不是公共材质) +  "block168" + "_NCM"
                string path = string.Format("Materials/{0}/{1}", packageName, m);
                //根据路径添加材质(优化属性包无法找到材质)
                Material material = Resources.Load<Material>(path);
                // A missing material is logged but still added as null, so the slot count on the
                // renderer does not change.
                if (material == null)
                {
                    RyDebuger.LogError(string.Format("在Materials/{0}文件夹中找不到{1}材质", packageName, m));
                }
                materials.Add(material);
            });
            //完成给各个面添加材质的任务
            faceRenderer.materials = materials.ToArray();
        });

        // CornerAndSonFace decides which faces count by their material names, so cubeBase must be
        // rebuilt after the materials change.
        InitCornerAndSonFaceNoDefaultMaterialDic();
    }

    /// <summary>
    /// Builds "cornerName~faceName" keys in the same form that PaintAllCorner splits, pairing each
    /// face child with its current materials.
    /// </summary>
    protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
    {
        List<McUsing.CornerMaterals> lists = new List<McUsing.CornerMaterals>();

        int childCount = go.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            //得到face
            Transform childTran = go.transform.GetChild(i);
            if (!childTran.name.Contains("face"))
            {
                continue;
            }
            //得到面数猩色前的材质
            Material[] mss = childTran.GetComponent<MeshRenderer>().materials;
            lists.Add(new McUsing.CornerMaterals(childTran.parent.name + "~" + childTran.name, mss));
        }
        return lists;
    }

    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {
    }

    /// <summary>
    /// 获取Face
    /// </summary>
    /// <param name="corner"></param>
    /// <param name="faceName"></param>
    /// <returns></returns>
    private GameObject GetFace(GameObject corner, string faceName)
    {
        // Logs when the corner key or the named face child cannot be found.
        if (!faceMaterialsDictionary.ContainsKey(corner.name))
        {
            RyDebuger.LogError(string.Format("传入的名为{0}物体找不到", corner.name));
        }
        Transform face = faceMaterialsDictionary[corner.name].transform.FindChild(faceName);
        if (face == null)
        {
            RyDebuger.LogError(string.Format("传入的名为{0}的来自{1}块的面招不到", faceName, corner.name));
        }
        return face.gameObject;
    }

    /// <summary>
    /// Looks under the rotate object for the child "Outside_panel_&lt;corner&gt;", then under that
    /// for "OP_&lt;corner&gt;_&lt;face&gt;". It logs and returns null when either level is missing.
    /// </summary>
    private GameObject FindOutPanel(string cornerName, string faceName)
    {
        GameObject rotateObject = GetRotateObject(cornerName);
        string pFatherName = "Outside_panel_" + cornerName;
        Transform op_p = rotateObject.transform.FindChild(pFatherName);
        if (op_p == null)
        {
            RyDebuger.LogError(string.Format("找不到皮肤片 {0}", pFatherName));
            return null;
        }
        string pName = "OP_" + cornerName + "_" + faceName;
        Transform pOP = op_p.transform.FindChild(pName);
        if (pOP == null)
        {
            RyDebuger.LogError(string.Format("找不到皮肤片 {0}", pName));
            return null;
        }
        return pOP.gameObject;
    }

    public override void ClassicUnActiveOutSidePanel(GameObject gameObject)
    {
    }

    /// <summary>
    /// 判断6个面是否在同一平面上
    /// </summary>
    protected virtual bool LevelOne()
    {
        //同一个面的所有的corner的小面的pList
        Dictionary<string, List<AbsFreeViewBallCube.FaceAndSonP>> oneFaceList = cubeBase.GetOneFaceList();
        // Groups the faces of single-face corners by face name; every group must lie on one plane.
        return oneFaceList.Values.All(list => this.isFaceOnSamePlane(
            list.Select(cd => cd.Face).ToList()));
    }

    /// <summary>
    /// 验证平面是否完成并验证色相是否也同时完成
    /// </summary>
    /// <returns></returns>
    protected virtual bool LevelTwo()
    {
        // Adds the requirement that every two-face prism group also passes isAllSamePrism.
        if (!LevelOne())
        {
            return false;
        }
        //整体所有的棱锥
        return cubeBase.GetPrism().Values.All(list => list.isAllSamePrism);
    }

    /// <summary>
    /// 验证所有的棱柱与平面是否达成,棱柱达成平面达成魔方复原
    /// </summary>
    protected virtual bool LevelThree()
    {
        //棱柱与平面必须是满足了属性1,3的那部份的棱柱和平面
        var prismDic = cubeBase.GetFaceDic(cd => cd.FaceCount == 1 || cd.FaceCount == 3);
        // Faces from corners with one or three counted faces are grouped by face name, and each
        // group must be coplanar before the prisms are checked.
        if (!prismDic.Values.All(list => this.isFaceOnSamePlane(
            list.Select(cd => cd.Face).ToList())))
        {
            //平面不达成
            return false;
        }
        //整体所有的棱锥
        return cubeBase.GetPrism().Values.All(list => list.isAllSamePrism);
    }

    /// <summary>
    /// Every corner whose name lacks "top" is included; a "top" corner counts only when it has
    /// exactly one face. Afterwards only prisms whose combined name contains "face1" are checked.
    /// </summary>
    protected virtual bool LevelFour()
    {
        //总体棱锥与平面的
        var total = cubeBase.GetFaceDic(cd =>
        {
            //验证：
            if (!cd.Corner.name.Contains("top"))
            {
                //不是中间的棱等 角块直接通过
                return true;
            }
            //验证：上面且是中心出来的面才通过
            if (cd.FaceCount == 1)
            {
                return true;
            }
            return false;
        });

        if (!total.Values.All(list => this.isFaceOnSamePlane(
            list.Select(cd => cd.Face).ToList())))
        {
            return false;
        }

        // CubePrismName joins the two face names, so "face0face1" would be selected here.
        return cubeBase.GetPrism().Values
            .Where(value => value.CubePrismName.Contains("face1"))
            .All(list => list.isAllSamePrism);
    }

    protected virtual bool LevelFive()
    {
        // Uses the same rule as level four.
        return LevelFour();
    }

    /// <summary>
    /// The key is a "nameA,nameB" pair. Items are split by face name into two lists, and each list
    /// must pass CheckSingleFaceInPrism; items matching neither name are dropped.
    /// </summary>
    private bool isFaceSamePrism(KeyValuePair<string, List<AbsFreeViewBallCube.FaceAndSonP>> kvp)
    {
        // With a single item there is nothing to compare, so the pair is accepted with a log
        // message.
        if (kvp.Value.Count == 1)
        {
            RyDebuger.LogError("判断list是否同棱柱，发现list只有一项直接返回true，faceName：" + kvp.Value[0].Face.name + "");
            return true;
        }

        string[] sp = kvp.Key.Split(',');
        List<AbsFreeViewBallCube.FaceAndSonP> listA = new List<AbsFreeViewBallCube.FaceAndSonP>();
        List<AbsFreeViewBallCube.FaceAndSonP> listB = new List<AbsFreeViewBallCube.FaceAndSonP>();
        kvp.Value.ForEach(delegate(AbsFreeViewBallCube.FaceAndSonP item)
        {
            if (item.Face.name.Equals(sp[0]))
            {
                listA.Add(item);
            }
            else if (item.Face.name.Equals(sp[1]))
            {
                listB.Add(item);
            }
        });
        //listA和listB的每一项类似于：{<face,<px,py,pz>><face1,<px1,py1,pz1>><face2,<px2,py2,pz2>>}
        if (!AbsFreeViewBallCube.CheckSingleFaceInPrism(listA))
        {
            return false;
        }
        if (!AbsFreeViewBallCube.CheckSingleFaceInPrism(listB))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Finds an axis on which the second item's p differs from the first by at least 0.5. Every
    /// later item must also differ from the first on that axis, and its up vector must match the
    /// first's within 0.1.
    /// </summary>
    private static bool CheckSingleFaceInPrism(List<AbsFreeViewBallCube.FaceAndSonP> list)
    {
        Transform standP = list[0].SonP;
        if (list.Count < 2)
        {
            return true;
        }
        //用来表示忽略方向
        Vector3Direction notEqualDirection = Vector3Direction.None;
        // For example, a first p of (0, 2, 5) and a second of (3, 2, 5) select X; a later item at
        // x 0.3 then fails. When the first two match on all axes, the direction stays None and
        // only the up vectors are compared.
        Vector3 tempPos = list[1].SonP.position;

        McUsing.ForEach(
            standP.position,
            //判断x位置
            x => { if (!McUsing.FloatEqual(x, tempPos.x, 0.5f)) { notEqualDirection = Vector3Direction.X; } },
            //判断y位置
            y => { if (!McUsing.FloatEqual(y, tempPos.y, 0.5f)) { notEqualDirection = Vector3Direction.Y; } },
            //判断z位置
            z => { if (!McUsing.FloatEqual(z, tempPos.z, 0.5f)) { notEqualDirection = Vector3Direction.Z; } });


        for (int i = 1; i < list.Count; i++)
        {
            AbsFreeViewBallCube.FaceAndSonP temp = list[i];

            // Set to false when this item is still aligned with the first one on the axis expected
            // to differ.
            bool result = true;

            McUsing.ForEach(
                //temp是listA的第二个元素
                temp.SonP.position,
                x =>
                {
                    if (notEqualDirection == Vector3Direction.X)
                    {
                        if (McUsing.FloatEqual(x, standP.position.x, 0.5f))
                        {
                            result = false;
                        }
                    }
                },
                y =>
                {
                    if (notEqualDirection == Vector3Direction.Y)
                    {
                        if (McUsing.FloatEqual(y, standP.position.y, 0.5f))
                        {
                            result = false;
                        }
                    }
                },
                z =>
                {
                    if (notEqualDirection == Vector3Direction.Z)
                    {
                        if (McUsing.FloatEqual(z, standP.position.z, 0.5f))
                        {
                            result = false;
                        }
                    }
                });
            /**
                第一次是验证A、A1组合
                第二次是验证A、A2组合
             */

            if (!result)
            {
                return false;
            }

            //判断上下是否一致
            if (!McUsing.Vector3Equal(standP.up, temp.SonP.up, 0.1f))
            {
                RyDebuger.LogError("Up判断不通过");
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A new CubeBase discards the earlier lazy prism and one-face caches, which are built only
    /// once per instance.
    /// </summary>
    protected void InitCornerAndSonFaceNoDefaultMaterialDic()
    {
        cubeBase = new AbsFreeViewBallCube.CubeBase(
            mcRotateManager.McRotateDictionary.Values
                .Select(cd => cd.Corner).ToList());
    }

    /// <summary>
    /// 骰子抽屉展示方法
    /// </summary>
    /// <returns></returns>
    public override List<DtoPathOfMc> ItemShow()
    {
        //随机旋转一些步数
        List<DtoPathOfMc> dtoPathOfMcList = BallRandomUsing(45);
        // Unlike BallRandom, these 45 moves are applied through RotateAndRember and returned to
        // the caller.
        dtoPathOfMcList.ForEach(mcRotateManager.RotateAndRember);
        return dtoPathOfMcList;
    }

    /// <summary>
    /// Counts the "face" children whose material name lacks "default_CM" and keeps them as
    /// FaceAndSonP entries. With two or more faces, it sorts them ordinally by name and joins the
    /// names with commas into SonFaceNameKey.
    /// </summary>
    protected class CornerAndSonFace
    {
        public GameObject Corner;
        public int FaceCount;
        public string SonFaceNameKey;
        public List<AbsFreeViewBallCube.FaceAndSonP> SonFaceList = new List<AbsFreeViewBallCube.FaceAndSonP>();

        public CornerAndSonFace(GameObject go)
        {
            Corner = go;
            FaceCount = 0;
            int childCount = go.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform childTran = go.transform.GetChild(i);
                //取所有带Face的子物体
                if (childTran.name.Contains("face"))
                {
                    //获取MeshRenderer
                    MeshRenderer mr = childTran.GetComponent<MeshRenderer>();

                    // A face still carrying the default material does not count toward FaceCount.
                    if (mr.material.name.Contains("default_CM"))
                    {
                        continue;
                    }
                    FaceCount++;
                    SonFaceList.Add(new AbsFreeViewBallCube.FaceAndSonP(childTran.gameObject));
                }
            }
            
            // For example, faces "face2" and "face0" give the key "face0,face2". A corner with a
            // single face keeps SonFaceNameKey null.
            if (FaceCount > 1)
            {
                SonFaceList.Sort(delegate(AbsFreeViewBallCube.FaceAndSonP a, AbsFreeViewBallCube.FaceAndSonP b)
                {
                    return string.Compare(a.Face.name, b.Face.name, StringComparison.Ordinal);
                });

                this.SonFaceNameKey = this.SonFaceList.Select(sf => sf.Face.name)
                    .Aggregate((current, temp) => current + "," + temp);
            }
        }
    }

    /// <summary>
    /// Pairs a face object with its child named "p"; SonP is null when no such child exists.
    /// </summary>
    protected class FaceAndSonP
    {
        public GameObject Face;
        public Transform SonP;
        public FaceAndSonP(GameObject go)
        {
            Face = go;
            SonP = go.transform.FindChild("p");
        }
    }

    /// <summary>
    /// Keeps only corners with at least one counted face, keyed by corner name, so a repeated name
    /// makes Dictionary.Add throw. The prism and one-face views are cached on first use, and
    /// GetFaceDic is rebuilt on every call.
    /// </summary>
    protected class CubeBase
    {
        private Dictionary<string, AbsFreeViewBallCube.CubePrism> CubePrismDic;
        private Dictionary<string, AbsFreeViewBallCube.CornerAndSonFace> BaseDic = new Dictionary<string, AbsFreeViewBallCube.CornerAndSonFace>();
        private Dictionary<int, List<AbsFreeViewBallCube.CornerAndSonFace>> CornerAndSonFaceNoDefaultMaterialDic;
        private Dictionary<string, List<AbsFreeViewBallCube.FaceAndSonP>> OneFaceDic;

        public CubeBase(List<GameObject> cornerList)
        {
            cornerList.ForEach(delegate(GameObject corner)
            {
                AbsFreeViewBallCube.CornerAndSonFace item = new AbsFreeViewBallCube.CornerAndSonFace(corner);
                if (item.FaceCount >= 1)
                {
                    BaseDic.Add(item.Corner.name, item);
                }
            });
        }

        /// <summary>
        /// Two-face corners with the same sorted name key are merged into one CubePrism.
        /// </summary>
        public Dictionary<string, AbsFreeViewBallCube.CubePrism> GetPrism()
        {
            if (this.CubePrismDic == null)
            {
                this.CubePrismDic = new Dictionary<string, AbsFreeViewBallCube.CubePrism>();
                foreach (CornerAndSonFace faceAndSonP in BaseDic.Values.Where(baseD => baseD.FaceCount == 2))
                {
                    if (this.CubePrismDic.ContainsKey(faceAndSonP.SonFaceNameKey))
                    {
                        CubePrismDic[faceAndSonP.SonFaceNameKey].AddPrism(faceAndSonP.SonFaceList);
                    }
                    else
                    {
                        this.CubePrismDic.Add(faceAndSonP.SonFaceNameKey,
                            new CubePrism(faceAndSonP.SonFaceList));
                    }
                }
            }
            return this.CubePrismDic;
        }
        
        /// <summary>
        /// Single-face corners are grouped by the name of their only face; the first corner of each
        /// group supplies a copy of its one-element list.
        /// </summary>
        public Dictionary<string, List<AbsFreeViewBallCube.FaceAndSonP>> GetOneFaceList()
        {
            if (this.OneFaceDic == null)
            {
                this.OneFaceDic = new Dictionary<string, List<AbsFreeViewBallCube.FaceAndSonP>>();
                foreach (AbsFreeViewBallCube.CornerAndSonFace faceAndSonP in
                    from baseD in BaseDic.Values
                    where baseD.FaceCount == 1
                    select baseD)
                {
                    if (OneFaceDic.ContainsKey(faceAndSonP.SonFaceList[0].Face.name))
                    {
                        OneFaceDic[faceAndSonP.SonFaceList[0].Face.name].Add(faceAndSonP.SonFaceList[0]);
                    }
                    else
                    {
                        OneFaceDic.Add(faceAndSonP.SonFaceList[0].Face.name,
                            new List<FaceAndSonP>(faceAndSonP.SonFaceList));
                    }
                }
            }
            return this.OneFaceDic;
        }

        /// <summary>
        /// A null filter includes every corner. A corner with several faces adds each face to the
        /// group for that face's name.
        /// </summary>
        public Dictionary<string, List<AbsFreeViewBallCube.FaceAndSonP>> GetFaceDic(Func<AbsFreeViewBallCube.CornerAndSonFace, bool> func = null)
        {
            Dictionary<string, List<AbsFreeViewBallCube.FaceAndSonP>> dic 
                = new Dictionary<string, List<FaceAndSonP>>();

            foreach (CornerAndSonFace value in BaseDic.Values.Where(v => func==null||func(v)))
            {
                value.SonFaceList.ForEach(delegate(FaceAndSonP item)
                {
                    if (dic.ContainsKey(item.Face.name))
                    {
                        dic[item.Face.name].Add(item);
                    }
                    else
                    {
                        dic.Add(item.Face.name,
                            new List<AbsFreeViewBallCube.FaceAndSonP> {item});
                    }
                });
            }

            return dic;
        }

        public Dictionary<string, AbsFreeViewBallCube.CornerAndSonFace> GetBaseDic
        {
            get { return BaseDic; }
        }
    }

    /// <summary>
    /// ListA holds faces named like the first entry of the list passed in, and ListB holds the
    /// rest. Because the lists come in sorted, ListA gets the lower ordinal name; for example
    /// "face0,face1" puts face0 in ListA and face1 in ListB.
    /// </summary>
    protected class CubePrism
    {
        public string CubePrismName;
        public List<AbsFreeViewBallCube.FaceAndSonP> ListA = new List<AbsFreeViewBallCube.FaceAndSonP>();
        public List<AbsFreeViewBallCube.FaceAndSonP> ListB = new List<AbsFreeViewBallCube.FaceAndSonP>();
        public CubePrism(List<AbsFreeViewBallCube.FaceAndSonP> list)
        {
            AddPrism(list);
            // The name is built after the first AddPrism, so both lists must already hold an item.
            CubePrismName = ListA[0].Face.name + ListB[0].Face.name;
        }

        public void AddPrism(List<AbsFreeViewBallCube.FaceAndSonP> list)
        {
            // The name is read before the sort; the sort reorders the caller's list in place.
            string tempName = list[0].Face.name;
            list.Sort(delegate(AbsFreeViewBallCube.FaceAndSonP a, AbsFreeViewBallCube.FaceAndSonP b)
            {
                return string.Compare(a.Face.name, b.Face.name, StringComparison.Ordinal);
            });
            list.ForEach(delegate(AbsFreeViewBallCube.FaceAndSonP item)
            {
                if (item.Face.name.Equals(tempName))
                {
                    this.ListA.Add(item);
                }
                else
                {
                    this.ListB.Add(item);
                }
            });
        }

        public bool isAllSamePrism
        {
            get
            {
                // Both halves must be non-empty and equal in size before each half is checked for
                // alignment and orientation.
                if (ListA.Count != ListB.Count || ListA.Count == 0 || ListB.Count == 0)
                {
                    return false;
                }
                if (AbsFreeViewBallCube.CheckSingleFaceInPrism(this.ListA))
                {
                    if (AbsFreeViewBallCube.CheckSingleFaceInPrism(this.ListB))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
