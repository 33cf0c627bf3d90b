/*
 * Drives a skewb puzzle in free-view mode. It sorts the rotate manager's pieces into corner and
 * face-center dictionaries, scrambles them with random ±120-degree corner turns, and judges
 * whether the puzzle is solved. _InitLevel chooses a scramble and a level-specific check from
 * LevelId, restarts if the fresh scramble already passes that check, and then wires
 * JudgeLevelFinish to the same check. Scramble moves go to PathOfRandom_list, and SolveWholeMC
 * undoes them, together with the player's moves, in reverse order. The class also serves
 * socket-fight setup, material painting and skin face lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;
using Rycommon.Debug;
using Implement.Mc.AbsBaseClass;

public class FreeView_SkewbCube : Implement.AbsMcFreeViewBase, IMcSocketFight
{
    /// <summary>
    /// Corner names sampled by CreatRandomForEndLess; each endless-mode move turns one of these
    /// corners by 120 or -120 degrees.
    /// </summary>
    readonly List<string> NameListForEndLessMode = new List<string>()
    {"TopCorner12","BotCorner22","TopCorner22","BotCorner21",
	"BotCorner11","TopCorner11","TopCorner21","BotCorner12"};

    /// <summary>
    /// With ThreadStatic, each thread that reads Instance lazily gets its own object.
    /// </summary>
    [ThreadStatic]
    static FreeView_SkewbCube _instance;

    ISkewbCube iSkewbCube;

    private Dictionary<string, GameObject> CornerDic = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> FaceDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// Maps each face center to its four corners. CheckMcFinish and LevelOne expect each corner's
    /// GetSonP_Posstion to lie about 60.1 units, within 5, from the face's own.
    /// </summary>
    private readonly Dictionary<string, List<string>> FaceToCornerList =
        new Dictionary<string, List<string>>
        {
            {"Frontface", new List<string>(){ "BotCorner11","TopCorner11","BotCorner12","TopCorner12"} },
            {"Bottomface", new List<string>(){ "BotCorner21","BotCorner11","BotCorner12","BotCorner22",}},
            {"Leftface", new List<string>(){ "BotCorner21","BotCorner11","TopCorner11","TopCorner21"} },
            {"Topface", new List<string>(){ "TopCorner11","TopCorner21","TopCorner22","TopCorner12"} },
            {"Rightface", new List<string>(){ "BotCorner12","BotCorner22","TopCorner22","TopCorner12"} },
            {"Backface", new List<string>(){ "BotCorner21","TopCorner21","BotCorner22","TopCorner22"} }
        };

    /// <summary>
    /// Filled lazily by GetAllfaceGoList and cleared by CleanAllData, so it is rebuilt after data
    /// is cleaned.
    /// </summary>
    private List<GameObject> FaceGoListForSkin = new List<GameObject>();
    private List<GameObject> StrictJudgeList = new List<GameObject>();

    /// <summary>
    /// Paths under McRoot to the six face-center p children that StrictMcFinishJudge compares.
    /// </summary>
    private readonly List<string> CenterNameList = new List<string>
    {
            "Bottomface/p",
            "Backface/p",
            "Rightface/p",
            "Topface/p",
            "Frontface/p",
            "Leftface/p"
    };

    public List<DtoPathOfMc> SockFightInitList
    {
        get;
        set;
    }

    public FreeView_SkewbCube() : base("mc_skewb_cube")
    {
        mcRotateManager.isMcUDL = true;
    }

    /// <summary>
    /// Each generated move is applied at once through RotateNoRember, so it is not recorded as a
    /// player move. The list and that same rotate method are then handed to
    /// McUsing.MakeReverseMcPath.
    /// </summary>
    protected override List<DtoPathOfMc> CreatRandomForEndLess(int num)
    {
        List<DtoPathOfMc> res = new List<DtoPathOfMc>();
        for (int i = 0; i < num; i++)
        {
            string name = NameListForEndLessMode.GetRandomSingle();
            int rotateValue = McUsing.RandomNext(0, 1) == 1 ? 120 : -120;
            var dto = iSkewbCube.CreatDtoPathOfMc(name, rotateValue);
            iRotateCorner.RotateNoRember(dto);
            res.Add(dto);
        }

        McUsing.MakeReverseMcPath(res, iRotateCorner.RotateNoRember);

        return res;
    }

    /// <summary>
    /// Builds 20 random moves over the corner pieces without applying any of them.
    /// </summary>
    public List<DtoPathOfMc> InitSocketFightRandom()
    {
        List<DtoPathOfMc> res = new List<DtoPathOfMc>();
        List<GameObject> rubicCorner_List = mcRotateManager.McRotateDictionary.Values
            .Select(cd => cd.Corner).Where(c => c.name.Contains("Corner")).ToList();
        RandomRotateUsing(rubicCorner_List, num: 20, onEachCreat: res.Add);

        return res;
    }

    /// <summary>
    /// SockFightInitList must already be set. The manager and the rotator both get that list before
    /// the static calculator replays it, and onInitFinish is passed through.
    /// </summary>
    public void ExcuteSocketFightInit(Action onInitFinish = null)
    {
        mcRotateManager.InitPath_list = SockFightInitList;
        iRotateCorner.InitPathList = SockFightInitList;

        IStaticCalculate iMineStaticCaculate = mcRotateManager.CreatMineCalculate(mcRotateManager.McRoot);
        iMineStaticCaculate.InitListRotate(SockFightInitList, onInitFinish);
    }

    public static FreeView_SkewbCube Instance
    {
        get { return _instance ?? (_instance = new FreeView_SkewbCube()); }
    }

    /// <summary>
    /// Names containing "Corner" go to CornerDic and names containing "face" go to FaceDic; any
    /// other piece is ignored. Clearing first keeps Dictionary.Add from throwing on names already
    /// present from an earlier call.
    /// </summary>
    protected override void SetAllRotate()
    {
        CornerDic.Clear();
        FaceDic.Clear();
        foreach (var item in mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner))
        {
            if (item.name.Contains("Corner"))
                CornerDic.Add(item.name, item);
            else if (item.name.Contains("face"))
            {
                FaceDic.Add(item.name, item);
            }
        }
		
    }

    /// <summary>
    /// Dictionaries are rebuilt first because RandomPuzzle, TempSSS and the level checks all read
    /// them.
    /// </summary>
    protected override void _InitLevel()
    {
        SetAllRotate();
        switch (LevelId)
        {
            // For LevelId -1 the method returns early, so neither the scramble check nor
            // JudgeLevelFinish is set here.
            case -1:
                ClearAllPath();
                initStateJudge = CheckMcFinish;
                mcRotateManager.Fight_InitMC(McName);
                return;
            case 1:
                RandomPuzzle();
                initStateJudge = LevelOne;
                break;
            case 2:
                RandomPuzzle();
                initStateJudge = LevelTwo;
                break;
            case 3:
                RandomPuzzle();
                initStateJudge = CheckMcFinish;
                break;
            default:
                RandomPuzzle();
                initStateJudge = CheckMcFinish;
                break;
        }
        // A scramble that already meets the level's goal is thrown away and the level restarts.
        if (initStateJudge())
        {
            RyDebuger.Log("初始化状态不符合要求，重开");
            ReStart();
            return;
        }

        // The lambda re-runs the stored check on every call, so it judges the cube's current
        // state.
        JudgeLevelFinish = () => LevelFinishAndIssueEvent(initStateJudge());

        AddRandomPathToManager();
    }

    /// <summary>
    /// Twenty random corner moves are applied and recorded, then TempJudgeIsMessy adds more turns
    /// where needed.
    /// </summary>
    public override void RandomPuzzle()
    {
        List<GameObject> rubicCorner_List = mcRotateManager.McRotateDictionary.Values
            .Select(cd => cd.Corner)
            .Where(c=>c.name.Contains("Corner"))
            .ToList();
        RandomRotateUsing(rubicCorner_List, 20, (DtoPathOfMc dto) =>
        {
            iRotateCorner.RotateAndRember(dto);
            PathOfRandom_list.Add(dto);
        });

        TempJudgeIsMessy();
    }

    private void TempJudgeIsMessy() {
        List<GameObject> cornerList = CornerDic.Values.ToList();
        cornerList.ForEach(TempSSS);
    }

    /// <summary>
    /// Finds the other corners whose position agrees with this one on exactly two axes. If any of
    /// the first three of them has a p up within 0.1 of this corner's, another of those neighbors
    /// is turned 120 degrees and recorded. The same corner is then checked again recursively until
    /// no such match remains.
    /// </summary>
    private void TempSSS(GameObject single) {
        List<GameObject> cornerList = CornerDic.Values.ToList();
        Vector3 sonP = single.GetSonP_Posstion();
        for (bool i = false; !i; i = true) {
            List<GameObject> threeList =
                cornerList.FindAll(
                    item => !item.name.Equals(single.name) && IsTwoElementEqual(sonP, item.GetSonP_Posstion()));
            for (int j = 0; j < 3; j++) {
                if (threeList[j].transform.FindChild("p").up.Vector3Equal(single.transform.FindChild("p").up, 0.1f)) {
                    GameObject value = threeList.GetRandomSingle(p => !p.name.Equals(threeList[j].name));
                    DtoPathOfMc dto = iSkewbCube.CreatDtoPathOfMc(value.name, 120);
                    iRotateCorner.RotateAndRember(dto);
                    PathOfRandom_list.Add(dto);
                    RyDebuger.LogError("补转");
                    TempSSS(single);
                    return;
                }
            }
        }
       
    }

    /// <summary>
    /// Counts the axes on which the two vectors agree within 1 unit. For example, (60,60,-60)
    /// against (60,60,60) matches on x and y, so num is 2 and the result is true. Identical vectors
    /// give 3 and return false.
    /// </summary>
    private bool IsTwoElementEqual(Vector3 a, Vector3 b) {
        int num = 0;
        McUsing.ForEach(a,
            (float x) => {if (x.FloatEqual(b.x, 1f)) num++; },
            (float y) => {if (y.FloatEqual(b.y, 1f)) num++; },
            (float z) => {if (z.FloatEqual(b.z, 1f)) num++; });
        return num == 2;
    }

    /// <summary>
    /// The direction comes from RandomIntNoZero(-1, 1) times 120, so every move is +120 or -120.
    /// Whether a move is applied is left to the callback.
    /// </summary>
    private void RandomRotateUsing(List<GameObject> cornerList, int num,
        Action<DtoPathOfMc> onEachCreat = null)
    {
        int max = cornerList.Count;
        for (int i = 0; i < num; i++)
        {
            string name = cornerList[McUsing.RandomNext(0, max - 1)].name;
            int value = McUsing.RandomIntNoZero(-1, 1) * 120;
            DtoPathOfMc dto = iSkewbCube.CreatDtoPathOfMc(name, value);
            onEachCreat?.Invoke(dto);
        }
    }
	
	public override void CheckAllFInish ()
	{
	    LevelFinishAndIssueEvent (CheckMcFinish ());
	}
    /// <summary>
    /// Two stages. First, every face's four corners must sit within 5 of 60.1 units from its
    /// center: a distance of 63 passes, 66 fails. Second, every corner's p up must be within 1
    /// degree of the first corner's.
    /// </summary>
    bool CheckMcFinish()
    {
	    var RotateDic = mcRotateManager.McRotateDictionary;

		foreach (var item in FaceToCornerList) {
			GameObject center = RotateDic[item.Key].Corner;
			Vector3 pos = center.GetSonP_Posstion ();
			for (int i = 0; i < 4; i++) {
				float distance = Vector3.Distance (RotateDic [item.Value [i]].Corner.GetSonP_Posstion (), pos);
				if (Mathf.Abs (distance - 60.1f) > 5f) { 
					return false;
				}
			}
		}

        List<GameObject> anser = CornerDic.Values.ToList ();
		Vector3 temp_ = anser [ 0 ].transform.FindChild ("p").up;
		int 测试 = anser.Count;
		for (int index = 0 , len_ = 测试; index < len_; index++)
		{
			if (Mathf.Abs (Vector3.Angle (temp_, anser [index].transform.FindChild ("p").up)) > 1f)
			{
				return false;
			}
		}

		return true;
    }

	/// <summary>
	/// The player's moves are reversed, then the manager's ActuallyInitPathList is reversed, and
	/// each move is replayed with negated rotation and not recorded. Playing A(+120) then B(-120)
	/// yields B(+120) then A(-120), undoing the play before the scramble.
	/// </summary>
	protected override void SolveWholeMC ()
	{
		List<DtoPathOfMc> finalList = new List<DtoPathOfMc> ();
		List<DtoPathOfMc> temp_List = new List<DtoPathOfMc> ();

		temp_List.AddRange (PathOfPlay_list);
		temp_List.Reverse ();
		finalList.AddRange (temp_List);
		temp_List.Clear ();
		temp_List.AddRange (mcRotateManager.ActuallyInitPathList);
		temp_List.Reverse ();
		finalList.AddRange (temp_List);
		temp_List.Clear ();

		finalList.ForEach (t =>
			{
				DtoPathOfMc dto = DtoFactory.CreateDtoPathOfMc (t.CornerName, -t.Rotation);
				iRotateCorner.RotateNoRember (dto);
			}
		);
	}

	/// <summary>
	/// Both fields resolve to the McSkewbCubeCorner singleton, and the scramble and solve methods
	/// call through them.
	/// </summary>
	protected override void GetInterFace ()
	{
		iSkewbCube = McSkewbCubeCorner.Instance;
		iRotateCorner = McSkewbCubeCorner.Instance;
	}

	public override void ClassicUnActiveOutSidePanel (McUsing.CMList CMList, List<GameObject> SkinGoList)
	{
	}
    public override void ClassicUnActiveOutSidePanel(GameObject gameObject) { ;}
    /// <summary>
    /// Auxiliary positions are read before base.ItemShow runs.
    /// </summary>
    public override List<DtoPathOfMc> ItemShow()
    {
        McSkewbCubeCorner.Instance.ReadAuxiliaryPos();
        return base.ItemShow();
    }

    /// <summary>
    /// Each entry names a child path under McRoot. Names containing "_CM" load from
    /// Materials/mc_common/, others from Model/rebuild/Materials/&lt;McName&gt;/. A missing
    /// material is logged and still added as null, so slot order is kept.
    /// </summary>
    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(c =>
        {
            MeshRenderer meshRenderer = mcRotateManager.McRoot.transform.FindChild(c.name).GetComponent<MeshRenderer>();
            List<Material> materials = new List<Material>();
            c.materals.ForEach(m =>
            {
                string power = m.Contains("_CM")?"mc_common":McName;
                string path = $"Model/rebuild/Materials/{power}/{m}";
                Material material = Resources.Load<Material>(m.Contains("_CM") ? "Materials/mc_common/" + m : path);
                if (material == null)
                {
                    RyDebuger.LogError("找不到" + path);
                }
                materials.Add(material);
            });
            meshRenderer.materials = materials.ToArray();
        });
    }

    /// <summary>
    /// Clearing both caches makes GetAllfaceGoList and StrictMcFinishJudge rebuild them on next
    /// use.
    /// </summary>
    protected override void CleanAllData()
    {
        FaceGoListForSkin.Clear();
        StrictJudgeList.Clear();
        base.CleanAllData();
    }

    /// <summary>
    /// Keys are "parent/child" paths, the form PaintAllCorner looks up. A face piece yields one
    /// entry for its center_face child, a corner yields one per child named with "corner_face_",
    /// and a null or other piece yields an empty list.
    /// </summary>
    protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
    {
        List<McUsing.CornerMaterals> list = new List<McUsing.CornerMaterals>();
        if (go == null)
        {
            RyDebuger.LogError("传入空值！");
            return new List<McUsing.CornerMaterals>();
        }
        if (go.name.Contains("face"))
        {
            string childName = "center_face";
            string name = go.name + "/" + childName;
            Material material = go.transform.FindChild(childName).gameObject.GetComponent<MeshRenderer>().material;
            McUsing.CornerMaterals cornerMateral = new McUsing.CornerMaterals(name, new Material[] { material });

            list.Add(cornerMateral);
        }
        else if (go.name.Contains("Corner"))
        {
            int childCount = go.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = go.transform.GetChild(i);
                if (child.name.Contains("corner_face_"))
                {
                    string name = go.name + "/" + child.name;
                    Material material = child.gameObject.GetComponent<MeshRenderer>().material;
                    McUsing.CornerMaterals cornerMateral = new McUsing.CornerMaterals(name, new Material[] { material });
                    list.Add(cornerMateral);
                }
            }

        }
        return list;
    }

    /// <summary>
    /// Passes when each of the right face's four corners has a p up within 0.1 of the right-face
    /// center's and its p lies within 5 of 60.1 units from that center.
    /// </summary>
    private  bool LevelOne()
    {
        
        GameObject rightFace = FaceDic["Rightface"];

        List<string> nameOfCorners = FaceToCornerList["Rightface"];

        Vector3 vector = rightFace.transform.FindChild("p").up;
        Vector3 sonPos = rightFace.GetSonP_Posstion();

        foreach (var VARIABLE in nameOfCorners)
        {
            Transform tr = CornerDic[VARIABLE].transform.FindChild("p");
            if (!tr.up.Vector3Equal(vector, 0.1f))
            {
                return false;
            }
            //加一个中心点到角面的距离判断,这个用于判断角块是否大致在侧面范围
            if (Mathf.Abs(Vector3.Distance(tr.position, sonPos) - 60.1f) > 5)
            {
                return false;
            }
            
        }

        return true;
    }

    /// <summary>
    /// The reference vector starts at zero, so the first corner's p up becomes the reference. Every
    /// other corner must match it within 0.1, and then LevelOne must also pass.
    /// </summary>
    private bool LevelTwo()
    {
        Vector3 vector = new Vector3();
        foreach (var VARIABLE in CornerDic.Values)
        {
            Vector3 up = VARIABLE.transform.FindChild("p").up;
            if (vector.Vector3Equal(Vector3.zero, 0.1f))
            {
                vector = up;
            }
            else if (!up.Vector3Equal(vector, 0.1f))
            {
                return false;
            }
        }

        if (!LevelOne())
        {
            return false;
        }

        return true;

    }
    
    
  
    
    
    /// <summary>
    /// Looks up "reference/&lt;name&gt;_p" under McRoot and throws instead of returning null when
    /// it is absent.
    /// </summary>
    private Transform GetReferencePos(string name)
    {
        Transform child = mcRotateManager.McRoot.transform.FindChild($"reference/{name}_p");
        if (child == null)
        {
            throw new Exception($"找不到名为【{name}】的辅助点物体");
        }
        return child;
    }

	/// <summary>
	/// Only the key "mc_skewb_cube" is handled here; every other key falls through to the base
	/// class.
	/// </summary>
	public override object TryGetData (string key)
	{
		switch (key) {
		case "mc_skewb_cube":
			return GetAllfaceGoList ();
		}
		return base.TryGetData (key);
	}

	/// <summary>
	/// Returns the cached list when it is non-empty. Otherwise it builds each face center's
	/// center_face child, followed by every corner child whose name contains "face".
	/// </summary>
	List<GameObject> GetAllfaceGoList ()
	{
		if (FaceGoListForSkin != null && FaceGoListForSkin.Count > 0) {
			return FaceGoListForSkin;
		}
		FaceGoListForSkin = new List<GameObject> ();
        FaceGoListForSkin.AddRange (FaceDic.Values.ToList ().Select (value => value.transform.FindChild ("center_face").gameObject));
		foreach (GameObject value in CornerDic.Values)
		{
			int childCount = value.transform.childCount;
			for (int index = 0; index < childCount; index++)
			{
				Transform tr = value.transform.GetChild (index);
				if (tr.name.Contains ("face")) {
					FaceGoListForSkin.Add (tr.gameObject);
				}
			}
		}
		return FaceGoListForSkin;
	}

	/// <summary>
	/// The list is filled once from CenterNameList. The cube counts as solved when every center's
	/// up lies within 15 degrees of the first entry's, Bottomface/p.
	/// </summary>
	protected override bool StrictMcFinishJudge ()
	{
		if (StrictJudgeList.Count == 0) {
            CenterNameList.ForEach (cn => StrictJudgeList.Add (mcRotateManager.McRoot.transform.FindChild (cn).gameObject));
		}
        Vector3 tempVector = StrictJudgeList[0].transform.up;

        return StrictJudgeList.All (go => {
			return Vector3.Angle (go.transform.up, tempVector) < 15f;
		});
	}
    
}
