/*
 * Daily quest that shares a localized image through ShareSdkUtil on jump. It counts a step when a
 * Pass_GetFreeMc request carries the mcname "mc_skewb_cube". Completion compares Progess with the
 * quest's TargetNum.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Velmelor;
using Share_mc;
using Share_mc.Protocol;
using Velmelor.Enum;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Net;
using UnityEngine;

public class DailyShareGameHandler:AbsDailyQuestBase,IAopQuestAfter
{
    public override QuestTargetType questTargetType
    {
        get { return QuestTargetType.ShareGame; }
    }

    public override void OnClickJump()
    {
            
            var filePath = Application.persistentDataPath + "/ThirdShare/Img/";

            RyIl8nVersion confingVersion = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            // Only the Chinese config version picks the Chinese image; every other version uses
            // the English one.
            var imgName = confingVersion == RyIl8nVersion.Chinese ? "1_Chinese.jpg" : "1_English.jpg";
            ShareSdkUtil.Init();
            ShareSdkUtil.Insatnce.ExecuteShare(filePath + imgName);
    }

    

    public override bool CheckProgess()
    {
        // A Progess of 2 against a TargetNum of 3 returns false; 3 or more returns true.
        return Progess >= dtoDailyQuest.TargetNum;
    }


    public override void AopHandle(RyAbsProtocol protocol)
    {
        
        if (protocol.ReqLogicCode == McLogicCode.Pass_GetFreeMc.Value)
        {
            string mcName = protocol.ReqComplex.GetString("mcname");
            if (!mcName.IsNullOrEmpty()&& mcName.Equals("mc_skewb_cube"))
            {
                DoneOne();
            }
        }

    }

    public override void OnFinish()
    {
       
    }
}
