/// <summary>
/// Holds a grade level key, a grade number and a star count; the two getters turn the star count
/// and the level key into strings through McUsing.StarCountDic and McUsing.RankTitleDic.
/// </summary>
public class GradeDesc
{
    public string GradeLevel;
    public int GradeNum;

    public int StarsNum;

    public GradeDesc()
    {

    }
    public GradeDesc(string gradeLevel, int gradeNum, int starsNum)
    {
        GradeLevel = gradeLevel;
        GradeNum = gradeNum;
        StarsNum = starsNum;
    }

    public string GetStarString()
    {
        return McUsing.StarCountDic[StarsNum];
    }

    public string GetGradeLevel()
    {
        return McUsing.RankTitleDic[GradeLevel];
    }
}
