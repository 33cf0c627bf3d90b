/*
 * Holds one sign-up reward, its count and type parsed from "count,type" text, along with a day
 * number and a day type.
 */
using System;

public class SignUpCellData
{
    public int AwardCount;
    public string AwardType;
    public DaysType dayType;
    public int Day;

    public SignUpCellData(string checkAwardSingle, int day)
    {
        // For example, "30,gold" gives AwardCount 30 and AwardType "gold"; text without a comma or
        // a number first throws. dayType is not set here and keeps its default, Today.
        string[] parts = checkAwardSingle.Split(',');
        AwardCount = int.Parse(parts[0]);
        AwardType = parts[1];
        Day = day;
    }

    public SignUpCellData()
    {
        Day = 0;
    }

    public enum DaysType
    {
        Today = 0,
        Before = 1,
        After = 2,
    }
}
