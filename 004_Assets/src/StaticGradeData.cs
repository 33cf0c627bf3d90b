/*
 * Maps rank scores to grade rows from local table data and decides whether a score increase
 * reached a higher grade. IsRankUp and GetSingle both scan GradeList from the end and take the
 * first row whose DoorSill is at most the score. That row is the highest grade reached only when
 * the table is ordered by ascending DoorSill.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.LocalData;

/// <summary>
/// 本地化数据 段位
/// </summary>
public class StaticGradeData : RyDataBase
{
    #region 初始化单例

    [ThreadStaticAttribute]
    private static StaticGradeData _instance;

    public static StaticGradeData Instance
    {
        get { return _instance ?? (_instance = new StaticGradeData()); }
    }

    #endregion

    private List<LD_GradeTable> GradeList;

    private StaticGradeData()
    {
    }

    /// <summary>
    /// 获取本地配表
    /// </summary>
    protected override void InitData()
    {
        GradeList = RyLocalDataWrapper<LD_GradeTable>.AllData;
    }

    protected override void RegisterCareEvent()
    {
    }

    /// <summary>
    /// 是否升级
    /// </summary>
    /// <param name="curentUpScore">增加的段位分</param>
    /// <returns></returns>
    public LD_GradeTable IsRankUp(int curentUpScore)
    {
        // score is the total after the increase, so the total before it is score - curentUpScore;
        // a total smaller than the increase throws.
        var score = RyAbsFrame.GetRyData<AbsUserData>().DtoUserInfoStatistics.LevelSocre;
        if (score < curentUpScore)
        {
            throw new Exception(string.Format("段位分出错，增加段位分为{0}，增加之后的段位分为{1}", curentUpScore, score));
        }

        LD_GradeTable grade = null;
        int index = -1;
        int lastIndex = -1;

        int count = GradeList.Count;
        // index marks the grade of the new total and lastIndex the grade of the old one, and the
        // loop stops once both are found. With DoorSill 0, 100, 300, total 320 and increase 50,
        // index is 2 and lastIndex is 1, so the 300 row is returned; with increase 10 both are 2
        // and the result is null.
        for (int i = count - 1; i >= 0; i--)
        {
            //从后往前0,1,2,3...查找，查找到的第一个两个对象分别记录为集合的indexNow,和此集合的索引值
            if (GradeList[i].DoorSill <= score && index == -1)
            {
                grade = GradeList[i];
                index = i;
            }
            if (GradeList[i].DoorSill <= score - curentUpScore && lastIndex == -1)
            {
                lastIndex = i;
            }
            if (index != -1 && lastIndex != -1)
            {
                break;
            }
        }
        if (grade == null)
        {
            return null;
        }
       
        // Landing on the grade whose threshold is 0 never counts as a rank-up.
        if (grade.DoorSill == 0)
        {
            return null;
        }
        // If the old total was below every threshold, lastIndex stays -1 and any found grade with
        // a threshold above 0 is returned.
        if (index == lastIndex)
        {
            return null;
        }

        return grade;
    }

    /// <summary>
    /// 查找本集合比本段位低一阶段
    /// </summary>
    /// <returns></returns>
    private int FindLastOne(int nowIndex, int lastScore)
    {
        // Returns the nearest lower row index whose threshold lastScore reaches, or -1 if there is
        // none.
        for (int i = nowIndex - 1; i >= 0; i--)
        {
            if (lastScore >= GradeList[i].DoorSill)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 通过段位分数获取段位数据
    /// </summary>
    /// <returns></returns>
    public LD_GradeTable GetSingle(int score)
    {
        // Negative scores have no grade; otherwise the highest row whose DoorSill is at most score
        // is returned, or null when score is below every threshold.
        if (score < 0)
        {
            return null;
        }

        int count = GradeList.Count;
        for (int i = count - 1; i >= 0; i--)
        {
            if (GradeList[i].DoorSill <= score)
            {
                return GradeList[i];
            }
        }
        return null;
    }
}
