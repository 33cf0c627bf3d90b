/*
 * Holds a formula as an ordered timeline of two kinds of step: camera viewpoints, stored as
 * three-float lists in formulaVisualList, and moves, stored in DtoPathOfMcList. IsThisVisualList
 * records their order, and each entry says which of the two lists it refers to and at what Index.
 * descDetailList attaches text to ranges of timeline positions. Most constructors build a formula
 * either empty for recording or from a downloaded, system or classic record whose nested fields
 * arrive as JSON strings, parsed through the serializable wrapper classes below. While recording,
 * AddVisual, AddDtoPathofMc, AddDesc and EndDesc grow the timeline, and BackOneStep undoes it
 * through callbacks, with CheckStepDesc keeping the descriptions in line. The
 * Custom_Formula_Extend overloads wrap the lists back into those classes for JsonUtility.
 */
using System.Linq;
using Rycommon.Debug;
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;
using System.Collections.Generic;
using Velmelor.Extend;
using Rycommon;
using System.Security.AccessControl;
using Com.Dorvilio.Game;

public class CustomFormula
{
    public List<DtoPathOfMc> DtoPathOfMcList;       //步法步骤列表
    public List<DtoPathOfMc> InitDtoPathofMcList;   //自定义配方的初始操作

    /// <summary>
    /// Each viewpoint is a list of three floats (x, y, z), appended from a Vector3 and read back
    /// with ToVector3.
    /// </summary>
    public List<List<float>> formulaVisualList;
    /// <summary>
    /// Timeline of every step in recorded order. isVisual picks formulaVisualList or
    /// DtoPathOfMcList, and Index is the position in that list, so an entry here and its item in
    /// the other list must be removed together.
    /// </summary>
    public List<VisualOrDtoPathofMc> IsThisVisualList;
    /// <summary>
    /// Each description covers timeline positions FromIndex to EndIndex; an EndIndex of -1 marks
    /// one that is still open.
    /// </summary>
    public List<DescDetail> descDetailList;
    public List<FormulaMaterial> formulaMaterialList;
    public string McName; //必须要有这个魔方的名字
    public string Synopsis;
    public string FormulaName;

    /// <summary>
    /// Starts an empty recording: the timeline, viewpoint, move and description lists are new,
    /// while the initial path and the material list are kept by reference. FormulaName and Synopsis
    /// stay null.
    /// </summary>
    public CustomFormula(string mcName, List<DtoPathOfMc> initList, List<FormulaMaterial> fm)
    {
        DtoPathOfMcList = new List<DtoPathOfMc>();
        formulaVisualList = new List<List<float>>();
        IsThisVisualList = new List<VisualOrDtoPathofMc>();
        descDetailList = new List<DescDetail>();
        InitDtoPathofMcList = initList;
        formulaMaterialList = fm;
        McName = mcName;
    }


    //根据下载下来的配方来自定义配方
    public CustomFormula(DtoCustomFormula dtoCustomFormula)
    {
        // Move and initial paths are taken by reference from the downloaded record; the other
        // nested fields are JSON strings parsed into the wrapper classes below.
        DtoPathOfMcList = dtoCustomFormula.FormulaRecord.FormulaRecord.FormulaPath;
        InitDtoPathofMcList = dtoCustomFormula.FormulaRecord.FormulaRecord.InitPath;

        var desclist = JsonUtility.FromJson<DescDetailList>(dtoCustomFormula.FormulaRecord.FormulaRecord.StepDesc);
        // A null parse result leaves an empty description list rather than null, so later Count
        // checks do not throw.
        descDetailList = desclist == null ? new List<DescDetail>() : desclist.descDetailList;
        var visuals = JsonUtility.FromJson<VisualList>(dtoCustomFormula.FormulaRecord.FormulaRecord.FormulaVisual);
        // GetUseableList turns each stored X, Y, Z object back into a three-float list.
        formulaVisualList = visuals.GetUseableList();

        var isThisVisuals =
           JsonUtility.FromJson<VisualOrDtoPathofMcList>(dtoCustomFormula.FormulaRecord.FormulaRecord.FormulaPlan);
        IsThisVisualList = isThisVisuals.visualOrDtoPathofMcList;


        formulaMaterialList = JsonUtility.FromJson<FormulaMaterialList>(dtoCustomFormula.FormulaRecord.FormulaRecord.FormulaMaterials)
            .formaMaterialList;
        McName = dtoCustomFormula.FormulaRecord.FormulaRecord.McName;

        FormulaName = dtoCustomFormula.FormulaRecord.FormulaRecord.FormulaName;

        Synopsis = dtoCustomFormula.FormulaRecord.FormulaRecord.FormulaDesc;
    }

    //根据系统配方
    public CustomFormula(DtoSystemFormula dtoSystemFormula)
    {
        // Each step description is copied into a new DescDetail with its range unchanged and its
        // text passed through McUsing.TryGetContent.
        DtoPathOfMcList = dtoSystemFormula.FormulaPath;
        InitDtoPathofMcList = dtoSystemFormula.InitPath;
        descDetailList = new List<DescDetail>();
        dtoSystemFormula.Il8nStepDesc.ForEach(item =>
        {
            DescDetail detail = new DescDetail();
            detail.EndIndex = item.EndIndex;
            detail.FromIndex = item.FromIndex;
            detail.Desc = McUsing.TryGetContent(item.Il8nDesc);
            descDetailList.Add(detail);
        });


        var visuals = JsonUtility.FromJson<VisualList>(dtoSystemFormula.FormulaVisual);
        formulaVisualList = visuals.GetUseableList();

        var isThisVisuals =
           JsonUtility.FromJson<VisualOrDtoPathofMcList>(dtoSystemFormula.FormulaPlan);
        IsThisVisualList = isThisVisuals.visualOrDtoPathofMcList;


        formulaMaterialList = JsonUtility.FromJson<FormulaMaterialList>(dtoSystemFormula.FormulaMaterials)
            .formaMaterialList;
        McName = dtoSystemFormula.McName;

        FormulaName = McUsing.TryGetContent(dtoSystemFormula.Il8nFormulaName);

        Synopsis = McUsing.TryGetContent(dtoSystemFormula.Il8nFormulaDesc);
    }
    //将官方游戏数据显示过来
    public CustomFormula(Dto_ExtraClassicFormula classic)
    {

        // Builds the same state as the system-formula constructor from a classic record; the name
        // and synopsis text pass through McUsing.TryGetContent.
        FormulaName = McUsing.TryGetContent(classic.Il8nFormulaName);
        McName = classic.McName;
        Synopsis = McUsing.TryGetContent(classic.Il8nFormulaDesc);
        Synopsis = McUsing.TryGetContent(classic.Il8nFormulaDesc);

        DtoPathOfMcList = classic.FormulaPath;
        InitDtoPathofMcList = classic.InitPath;

        descDetailList = new List<DescDetail>();
        classic.Il8nStepDesc.ForEach(item =>
        {
            DescDetail detail = new DescDetail();
            detail.EndIndex = item.EndIndex;
            detail.FromIndex = item.FromIndex;
            detail.Desc = McUsing.TryGetContent(item.Il8nDesc);
            descDetailList.Add(detail);
        });

        var visuals = JsonUtility.FromJson<VisualList>(classic.FormulaVisual);
        formulaVisualList = visuals.GetUseableList();

        var isThisVisuals =
           JsonUtility.FromJson<VisualOrDtoPathofMcList>(classic.FormulaPlan);
        IsThisVisualList = isThisVisuals.visualOrDtoPathofMcList;


        formulaMaterialList = JsonUtility.FromJson<FormulaMaterialList>(classic.FormulaMaterials)
            .formaMaterialList;
    }
    /// <summary>
    /// Leaves every field null; callers must assign the lists before calling any method that reads
    /// them.
    /// </summary>
    public CustomFormula()
    {

    }



    /// <summary>
    /// Appends the viewpoint and a timeline entry pointing at it. For example, with two viewpoints
    /// already stored, the new one gets Index 2.
    /// </summary>
    public void AddVisual(Vector3 v3)
    {
        formulaVisualList.Add(v3.ToList());
        VisualOrDtoPathofMc visualOrDto = new VisualOrDtoPathofMc(true, formulaVisualList.Count - 1);
        IsThisVisualList.Add(visualOrDto);
    }

    /// <summary>
    /// Works like AddVisual for a move: the entry is flagged false and points at the new last
    /// element of DtoPathOfMcList.
    /// </summary>
    public void AddDtoPathofMc(DtoPathOfMc dtoPathOfMc)
    {
        DtoPathOfMcList.Add(dtoPathOfMc);
        VisualOrDtoPathofMc visualOrDto = new VisualOrDtoPathofMc(false, DtoPathOfMcList.Count - 1);
        IsThisVisualList.Add(visualOrDto);
    }

    /// <summary>
    /// Closes the newest description only while it is still open (EndIndex -1), so a range closed
    /// earlier keeps its end; with no descriptions nothing happens.
    /// </summary>
    public void EndFormulaTranscribe(string desc)
    {
        if (descDetailList.Count > 0)
        {
            if (descDetailList[descDetailList.Count - 1].EndIndex == -1)
            {
                EndDesc(desc);
            }
        }
    }

    /// <summary>
    /// Replaces only the text of the newest description; with no descriptions the call does
    /// nothing.
    /// </summary>
    public void ChangeDesc(string desc)
    {
        if (descDetailList.Count > 0)
        {
            descDetailList[descDetailList.Count - 1].Desc = desc;
        }
    }

    /// <summary>
    /// Returns the viewpoint in effect before timeline position index, that is, the newest visual
    /// entry whose position is below index. Index 0 or -1 gives the first viewpoint, and an index
    /// past the timeline length gives the last. Example: for the timeline [V0, M0, V1, M1] with
    /// index 3, V1 at position 2 is picked and formulaVisualList[1] is returned; with index 1 only
    /// V0 qualifies. Every branch reads formulaVisualList, so at least one viewpoint must exist.
    /// </summary>
    public Vector3 GetLastVisual(int index = 0)
    {
        if (index == -1 || index == 0)
        {
            return formulaVisualList[0].ToVector3();
        }
        if (index > IsThisVisualList.Count)
        {
            return formulaVisualList[formulaVisualList.Count - 1].ToVector3();
        }
        // IndexOf compares entries by reference, since VisualOrDtoPathofMc does not override
        // Equals, so it yields each entry's own timeline position.
        VisualOrDtoPathofMc isVisual = IsThisVisualList.FindLast(isvisual => IsThisVisualList.IndexOf(isvisual) < index && isvisual.isVisual == true);
        if (isVisual == null)
        {
            return formulaVisualList[0].ToVector3();
        }
        return formulaVisualList[isVisual.Index].ToVector3();
    }

    /// <summary>
    /// Opens a description that starts at the newest timeline position, or at 0 when the timeline
    /// is null or empty; EndIndex stays -1 until EndDesc. For example, with 5 timeline entries
    /// FromIndex is 4.
    /// </summary>
    public void AddDesc(string desc)
    {
        DescDetail detail = new DescDetail();
        int index = IsThisVisualList == null ? 0 : (IsThisVisualList.Count == 0 ? 0 : IsThisVisualList.Count - 1);
        detail.Desc = desc;
        detail.FromIndex = index;
        descDetailList.Add(detail);
    }

    /// <summary>
    /// Closes the newest description at the current last timeline position and replaces its text
    /// when desc is non-empty. A description that gained no steps is dropped: one opened at 5
    /// entries (FromIndex 4) and closed with still 5 entries has 4 equal to 4 and is removed, while
    /// closing it at 7 entries sets EndIndex 6. Does nothing when the timeline or the description
    /// list is empty.
    /// </summary>
    public void EndDesc(string desc = null)
    {
        if (IsThisVisualList.Count == 0)
        {
            return;
        }
        if (descDetailList.Count == 0)
        {
            return;
        }
        descDetailList[descDetailList.Count - 1].EndIndex = IsThisVisualList.Count - 1;

        if (desc.IsNullOrEmpty() == false)
        {
            descDetailList[descDetailList.Count - 1].Desc = desc;
        }

        if (IsThisVisualList.Count - 1 == descDetailList[descDetailList.Count - 1].FromIndex)
        {
            descDetailList.RemoveAt(descDetailList.Count - 1);
        }
        else
        {
            descDetailList[descDetailList.Count - 1].EndIndex = IsThisVisualList.Count - 1;
        }
    }

    /// <summary>
    /// Undoes the newest timeline step and returns whether the callback it chose succeeded; it
    /// returns false when there is nothing to undo. A move is reversed only when the camera already
    /// sits near the newest recorded viewpoint. Otherwise the camera is sent back to that viewpoint
    /// first and the move stays, so a second call removes it. Removing a viewpoint is followed
    /// either by reversing the move that now ends the timeline or by turning the camera to the new
    /// newest viewpoint.
    /// </summary>
    public bool BackOneStep(ViewFormulaTranscribe.RequestVisualCallBack OnLastVisual, ViewFormulaTranscribe.RequestRotateCallBack OnLastRotate)
    {
        if (IsThisVisualList.Count == 0)
        {
            return false;
        }

        bool isSuccess = false;
        VisualOrDtoPathofMc visualOrDtoPath = IsThisVisualList[IsThisVisualList.Count - 1];
        // The current camera rotation, compared with recorded viewpoints through IsTooClose with a
        // threshold of 1.
        Vector3 lastvisual = McVisualManager.Instance.GetEmptyParentRotation;
        if (visualOrDtoPath.isVisual == false)
        {

            DtoPathOfMc dtoPathofMc = DtoPathOfMcList[visualOrDtoPath.Index];
            DtoPathOfMc dto = new DtoPathOfMc();
            dto.CornerName = dtoPathofMc.CornerName;
            // The reverse move keeps the same CornerName and negates the Rotation.
            dto.Rotation = -dtoPathofMc.Rotation;

            // If the timeline holds no viewpoint at all, neither callback runs and the result
            // stays false.
            var vo = IsThisVisualList.FindLast(item => item.isVisual == true);
            if (vo != null)
            {
                var lastvo = formulaVisualList[vo.Index].ToVector3();
                if (lastvo.IsTooClose(lastvisual, 1))
                {

                    isSuccess = OnLastRotate(dto);
                    if (isSuccess)
                    {
                        // Entries are removed only after the callback reports success, so a failed
                        // rotation leaves the recording unchanged. Removing the newest entry keeps
                        // the Index values of earlier entries valid when steps were appended in
                        // order.
                        IsThisVisualList.Remove(visualOrDtoPath);
                        DtoPathOfMcList.RemoveAt(visualOrDtoPath.Index);
                        // The new count equals the position the removed entry held, and
                        // CheckStepDesc matches that position against the description ranges.
                        CheckStepDesc(IsThisVisualList.Count);
                    }
                    RyDebuger.LogError("当前视角和该步数上一次的视角太近，直接执行上一步的步法");
                }
                else
                {
                    isSuccess = OnLastVisual(lastvo);
                    RyDebuger.LogError("上一步是步法，但是要执行视角先,但是并不删除");
                }
            }
        }
        else
        {
            if (formulaVisualList.Count == 0)
            {
                return false;
            }
            // The viewpoint is removed before any callback runs, whatever that callback later
            // returns.
            formulaVisualList.RemoveAt(visualOrDtoPath.Index);
            IsThisVisualList.Remove(visualOrDtoPath);
            CheckStepDesc(IsThisVisualList.Count);

            // With no viewpoint left there is nothing to turn to, so false is returned even though
            // a step was removed.
            if (formulaVisualList.Count == 0)
            {
                return false;
            }
            var fristVisual = IsThisVisualList.FindLast(item => item.isVisual == true);
            var v3 = formulaVisualList[fristVisual.Index].ToVector3();
            if (fristVisual != null)
            {
                // If the camera is already near the new newest viewpoint and the timeline now ends
                // with a move, that move is reversed at once, so one call can undo two steps.
                if (lastvisual.IsTooClose(v3, 1) && IsThisVisualList.Last().isVisual == false)
                {
                    var visualOrDtopath = IsThisVisualList.Last();
                    var dtopath = DtoPathOfMcList[visualOrDtopath.Index];
                    var dtopathofmc = new DtoPathOfMc();
                    dtopathofmc.CornerName = dtopath.CornerName;
                    dtopathofmc.Rotation = -dtopath.Rotation;
                    isSuccess = OnLastRotate(dtopathofmc);
                    RyDebuger.LogError("当前视角和应该转到的视角非常相近所以直接跑上一步数");

                    if (isSuccess)
                    {
                        IsThisVisualList.Remove(visualOrDtopath);
                        DtoPathOfMcList.RemoveAt(visualOrDtopath.Index);
                        CheckStepDesc(IsThisVisualList.Count);
                    }

                }
                else
                {
                    isSuccess = OnLastVisual(v3);
                    RyDebuger.LogError("上一步是视角已经删除直接执行上上视角");
                }
            }
        }

        return isSuccess;
    }

    /// <summary>
    /// Keeps descriptions in line after an undo, where index is the position the removed step held.
    /// A description starting there is deleted and a start event is raised. One ending there is
    /// reopened with EndIndex -1, and an end event carries its text. Walking backwards lets Remove
    /// run without skipping items. Example: a description opened with 6 entries has FromIndex 5 and
    /// is deleted when an undo leaves 5 entries.
    /// </summary>
    private void CheckStepDesc(int index)
    {
        int desclistcount = descDetailList.Count;
        if (desclistcount == 0)
        {
            return;
        }
        for (int i = desclistcount - 1; i >= 0; i--)
        {
            var desc = descDetailList[i];
            if (desc.FromIndex == index)
            {
                descDetailList.Remove(desc);
                Velmelor.Extend.RyUnityExtend.ExIssueEvent(this, EventCode.Logic_FormulaTranscribeTouchDescStart);
            }
            else
            {
                if (desc.EndIndex == index)
                {
                    desc.EndIndex = -1;
                    Velmelor.Extend.RyUnityExtend.ExIssueEvent(this, EventCode.Logic_FormulaTranscribeTouchDescEnd,
                        data: desc.Desc);
                }
            }
        }
    }
}

/// <summary>
/// Serializable form of the viewpoint list, because JsonUtility cannot serialize a list of lists;
/// each three-float list becomes one VisualInside3Float.
/// </summary>
[System.Serializable]
public class VisualList
{
    public List<VisualInside3Float> backUpList = new List<VisualInside3Float>();

    public VisualList()
    {
    }

    /// <summary>
    /// Reads only elements 0 to 2 of each inner list, so every inner list needs at least three
    /// values; any extra values are dropped.
    /// </summary>
    public VisualList(List<List<float>> list)
    {
        list.ForEach(item =>
        {
            VisualInside3Float floatdes = new VisualInside3Float(item[0], item[1], item[2]);
            backUpList.Add(floatdes);
        });
    }

    /// <summary>
    /// Builds fresh [X, Y, Z] lists; an empty backUpList gives an empty list.
    /// </summary>
    public List<List<float>> GetUseableList()
    {
        List<List<float>> list = new List<List<float>>();
        backUpList.ForEach(item =>
        {
            List<float> na = new List<float>()
            {
                item.X,item.Y,item.Z
            };
            list.Add(na);
        });
        return list;
    }
}
[System.Serializable]
public class VisualInside3Float
{
    public float X;
    public float Y;
    public float Z;
    public VisualInside3Float()
    {

    }
    public VisualInside3Float(float x, float y, float z)
    {
        this.X = x;
        this.Y = y;
        this.Z = z;
    }
}

/// <summary>
/// JsonUtility stores this by field name in the FormulaPlan JSON, so the names isVisual and Index
/// are part of the stored format.
/// </summary>
[System.Serializable]
public class VisualOrDtoPathofMc
{
    public bool isVisual;
    public int Index;
    public VisualOrDtoPathofMc()
    {

    }

    public VisualOrDtoPathofMc(bool isvisual, int index)
    {
        this.isVisual = isvisual;
        this.Index = index;
    }
}

/// <summary>
/// This wrapper is needed because JsonUtility serializes an object, not a bare top-level list. The
/// constructor that takes a list keeps that list rather than copying it.
/// </summary>
[System.Serializable]
public class VisualOrDtoPathofMcList
{
    public List<VisualOrDtoPathofMc> visualOrDtoPathofMcList = new List<VisualOrDtoPathofMc>();
    public VisualOrDtoPathofMcList()
    {

    }
    public VisualOrDtoPathofMcList(List<VisualOrDtoPathofMc> list)
    {
        this.visualOrDtoPathofMcList = list;
    }
}



/// <summary>
/// The -1 defaults mean no range is set. AddDesc sets FromIndex, and EndDesc or CheckStepDesc later
/// set EndIndex.
/// </summary>
[System.Serializable]
public class DescDetail
{
    public int FromIndex = -1;
    public int EndIndex = -1;
    public string Desc = string.Empty;

    public DescDetail()
    {

    }
}

/// <summary>
/// Pairs an object path with a list of material names; both are serialized by field name.
/// </summary>
[System.Serializable]
public class FormulaMaterial
{
    public string GameObjectPath;
    public List<string> MaterialNameList = new List<string>();
    public FormulaMaterial()
    {

    }
    public FormulaMaterial(string goPath, List<string> materialList)
    {
        GameObjectPath = goPath;
        MaterialNameList = materialList;
    }
}
/// <summary>
/// The field name formaMaterialList is the JSON key the constructors above read, so renaming it
/// changes the stored format.
/// </summary>
[System.Serializable]
public class FormulaMaterialList
{
    public List<FormulaMaterial> formaMaterialList = new List<FormulaMaterial>();
    public FormulaMaterialList()
    {

    }
    public FormulaMaterialList(List<FormulaMaterial> list)
    {
        this.formaMaterialList = list;
    }
}

/// <summary>
/// Same wrapping for descriptions; the custom-formula constructor handles a null parse result of
/// this type.
/// </summary>
[System.Serializable]
public class DescDetailList
{
    public List<DescDetail> descDetailList = new List<DescDetail>();
    public DescDetailList(List<DescDetail> list)
    {
        this.descDetailList = list;
    }

    public DescDetailList()
    {

    }
}


/// <summary>
/// Each overload wraps a list in its serializable class for JsonUtility.ToJson. All but the
/// viewpoint overload wrap the same list object, while VisualList copies the values into new items.
/// </summary>
public static class Custom_Formula_Extend
{
    public static DescDetailList ToJsonAbleList(this List<DescDetail> list)
    {
        DescDetailList redetail = new DescDetailList(list);
        return redetail;
    }

    public static VisualList ToJsonAbleList(this List<List<float>> list)
    {
        VisualList visualList = new VisualList(list);
        return visualList;
    }

    public static VisualOrDtoPathofMcList ToJsonAbleList(this List<VisualOrDtoPathofMc> list)
    {
        VisualOrDtoPathofMcList redems = new VisualOrDtoPathofMcList(list);
        return redems;
    }

    public static FormulaMaterialList ToJsonAbleList(this List<FormulaMaterial> list)
    {
        var redata = new FormulaMaterialList(list);
        return redata;
    }
}
