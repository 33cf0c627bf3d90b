/*
 * Static helpers that each build one protobuf message object for a client request or report. Each
 * creates a fresh instance and copies the arguments into its properties. No argument is checked or
 * changed on the way, except the channel enum in CreateDtoAccount, which is sent as its name text.
 * The class keeps no state, so calls can come in any order and each returns a new object the
 * caller owns. Several parameter names differ from the properties they fill, so the assignments in
 * each method are the reference for which value lands where.
 */
using Com.Dorvilio.Model;
using static Com.Dorvilio.Model.McProtobufMessage;
using ProtoBuf;
using System;
using UnityEngine;
public class DtoFactory
{

    public DtoFactory()
    {

    }

    public static DtoPathOfMc CreateDtoPathOfMc(string corner, int y)
    {
        DtoPathOfMc tempDto = new DtoPathOfMc();
        tempDto.CornerName = corner;
        tempDto.Rotation = y;
        return tempDto;
    }

    public static DtoAccount CreateDtoAccount(string username, string password, bool isThird, string thirdToken, ThirdChanelType thirdChanelType)
    {
        DtoAccount tempDto = new DtoAccount();
        tempDto.UserName = username;
        tempDto.Password = password;
        tempDto.IsThird = isThird;
        tempDto.ThirdToken = thirdToken;
        // ToString sends the enum member's name rather than its number, so renaming a member
        // changes what this message carries.
        tempDto.ThirdChanelType = thirdChanelType.ToString();
        return tempDto;
    }

    public static DtoJsonString CreateDtoJsonString(string jsonString)
    {
        DtoJsonString tempDto = new DtoJsonString();
        tempDto.StringValue = jsonString;
        return tempDto;
    }

    public static DtoUserSubmit CreateDtoUserSubmit(string sex, int age, string nationality)
    {
        DtoUserSubmit tempDto = new DtoUserSubmit();
        tempDto.SexText = sex;
        tempDto.Age = age;
        tempDto.Nationality = nationality;
        return tempDto;
    }

    public static DtoReq_NationalitySubmit CreateDtoReq_NationalitySubmit(string nationality)
    {
        DtoReq_NationalitySubmit tempDto = new DtoReq_NationalitySubmit();
        tempDto.Nationality = nationality;
        return tempDto;
    }

    public static DtoPass CreateDtoPass(int i, int ii, string maname, int maxlevel, PassLevelType levelType, ClassiscResult result, string s, string ss, string nationality)
    {
        DtoPass tempDto = new DtoPass();
        // The short parameters map as follows: i is the spent time, ii the spent steps, maxlevel
        // becomes LevelIndex, s the initial path list and ss the played path list.
        tempDto.SpendTime = i;
        tempDto.SpendStep = ii;
        tempDto.McName = maname;
        tempDto.Nationality = nationality;
        tempDto.PassLevelType = levelType;
        tempDto.ClassiscResult = result;
        tempDto.InitPathList = s;
        tempDto.PlayPathList = ss;
        tempDto.LevelIndex = maxlevel;
        return tempDto;
    }

    public static DtoDareAward CreateDtoDareAward(int time, int step)
    {
        DtoDareAward tempDto = new DtoDareAward();
        tempDto.SpendTime = time;
        tempDto.SpendStep = step;
        return tempDto;
    }

    public static DtoSelectMc CreateDtoSelectMc(string mcname, int type, int levelIndex)
    {
        DtoSelectMc tempDto = new DtoSelectMc();
        tempDto.Mc = mcname;
        // The int type argument is stored as Mode and levelIndex as Index.
        tempDto.Mode = type;
        tempDto.Index = levelIndex;
        return tempDto;
    }

    public static DtoFeedback CreateDtoFeedback(string content)
    {
        DtoFeedback tempDto = new DtoFeedback();
        tempDto.FeedbackContent = content;
        return tempDto;
    }

    public static DtoRequestReset CreateDtoRequestReset(string email, string username, string nationality)
    {
        DtoRequestReset tempDto = new DtoRequestReset();
        tempDto.Email = email;
        tempDto.Username = username;
        tempDto.Nationality = nationality;
        return tempDto;
    }

    public static DtoResetPassword CreateDtoResetPassword(string email, string verify, string password, string username)
    {
        DtoResetPassword tempDto = new DtoResetPassword();
        tempDto.Email = email;
        tempDto.ResetVerify = verify;
        tempDto.NewPassword = password;
        tempDto.UserName = username;
        return tempDto;
    }

    public static DtoReq_AfterBuyPass CreateDtoReq_AfterBuyPass(string mcAssetName, int stepRoof, int timeRoof, int levelIndex, int spp, int playCount, string initPath, string playPath)
    {
        DtoReq_AfterBuyPass tempDto = new DtoReq_AfterBuyPass();
        tempDto.McName = mcAssetName;
        tempDto.InitPathList = initPath;
        tempDto.PlayPathList = playPath;
        tempDto.LevelIndex = levelIndex;
        // The parameters arrive with the step limit before the time limit, but stepRoof fills
        // BoughtStep and timeRoof fills BoughtSecond. spp is the spent time and playCount the
        // spent steps, so callers must keep this argument order.
        tempDto.SpendTime = spp;
        tempDto.SpendStep = playCount;
        tempDto.BoughtSecond = timeRoof;
        tempDto.BoughtStep = stepRoof;
        return tempDto;
    }

    public static DtoFightSponsor CreateDtoFightSponsor(string fightername, int time, int playcount, string initpath, string mcname, string spPath)
    {
        DtoFightSponsor tempDto = new DtoFightSponsor();
        tempDto.McName = mcname;
        tempDto.InitPathList = initpath;
        tempDto.SponsorPathList = spPath;
        // The fightername argument is the player being challenged and is stored as the accepter,
        // while the time and step counts are the sponsor's own.
        tempDto.AccepterUN = fightername;
        tempDto.SponsorSpendTime = time;
        tempDto.SponsorSpendStep = playcount;
        return tempDto;
    }

    public static DtoFightCompleted CreateDtoFightCompleted(int id, int time, int step, bool bb, string liststring)
    {
        DtoFightCompleted tempDto = new DtoFightCompleted();
        tempDto.Id = id;
        tempDto.AccepterSpendTime = time;
        tempDto.AccepterStep = step;
        // The bb flag is stored as the accepter's result for the fight identified by id.
        tempDto.AccepterResult = bb;
        tempDto.AccepterPathList = liststring;
        return tempDto;
    }


    public static DtoC_UpdateHead CreateDtoC_UpdateHead(string url, string thirdMd5, string thirdToken)
    {
        DtoC_UpdateHead head = new DtoC_UpdateHead();
        head.HeadUrl = url;
        // The thirdMd5 argument fills JpgMd5, next to the head image URL and token.
        head.JpgMd5 = thirdMd5;
        head.ThirdToken = thirdToken;
        return head;
    }


}
