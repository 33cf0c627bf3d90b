/*
 * Shows one entry in the user's own fight-record list: the opponent's name and head, the MC name,
 * request date, time spent, and the acceptance status with an optional reward label. GetElement
 * binds the labels and the head sprite. InitData takes a DtoFightRecord from the item data. Draw
 * then runs the Draw* helpers in a fixed order. The opponent is picked by comparing the record's
 * sponsor and accepter nicknames with the logged-in user's nickname.
 */
using System;
using System.Collections.Generic;
using Velmelor.View;
using Velmelor.Frame;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Implement.View.ViewCell
{
  /// <summary>
  /// 我的对战记录回合单元格
  /// </summary>
  public sealed class FightCell : RyCell
  {
    private UISprite sprite_fighter_head;
    private UILabel label_player_name;
    private UILabel label_mc_name;    
    private UILabel label_waste_time;
    private UILabel label_request_time;
    private UILabel label_fight_reward;
    private UILabel label_fight_state;
    private UILabel label_waste_time_title;

    /// <summary>/// 对局记录/// </summary>
    private DtoFightRecord dtoFightRecord;

    /// <summary>
    /// Other classes cannot build this cell with new.
    /// </summary>
    private FightCell()
    {
    }

    /// <summary>
    /// There is no isInit guard here, so every call repeats all the child lookups.
    /// </summary>
    protected override void GetElement()
    {
      // The head field is bound to the child named sprite_friend_head.
      sprite_fighter_head   = transform.FindChild("sprite_friend_head").GetComponent<UISprite>();
      label_player_name     = transform.FindChild("label_player_name").GetComponent<UILabel>();
      label_mc_name         = transform.FindChild("label_mc_name").GetComponent<UILabel>();     
      label_waste_time      = transform.FindChild("label_waste_time").GetComponent<UILabel>();
      label_request_time    = transform.FindChild("label_request_time").GetComponent<UILabel>();
      label_fight_state     = transform.FindChild("label_fight_state").GetComponent<UILabel>();
      label_fight_reward    = transform.FindChild("label_fight_reward").GetComponent<UILabel>();
      label_waste_time_title = transform.FindChild("label_waste_time_title").GetComponent<UILabel>();
    }

    protected override void InitData()
    {
      dtoFightRecord = ItemBase.data as DtoFightRecord;
    }

    protected override void Draw()
    {      
      // DrawIconFightReward must run before DrawLabelFightState, because the status step decides
      // whether the reward label stays visible.
      DrawIconHead();
      DrawIconFightReward();
      DrawLabelMcName();      
      DrawLabelRequestTime();
      DrawLableWasteTime();
      DrawLabelFightState();
      DrawLabelWasteTimeTitle();
    }

    /// <summary>
    /// 绘制头像
    /// my name is accepter:accepter head is sponsor's head
    ///             is sponsor: accepter head is accpeter's head
    /// </summary>
    private void DrawIconHead()
    {
      string nickName = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;
      // If the user is the accepter, the sponsor is shown, and the other way round. When neither
      // nickname matches, the name and head keep whatever they held before.
      if (dtoFightRecord.AccepterNickName.Equals(nickName))
      {
        label_player_name.text       = dtoFightRecord.SponsorNickName;
        sprite_fighter_head.spriteName = dtoFightRecord.SponsorHead;
      }
      else if (dtoFightRecord.SponsorNickName.Equals(nickName))
      {
        label_player_name.text       = dtoFightRecord.AccepterNickName;
        sprite_fighter_head.spriteName = dtoFightRecord.AcceptHead;
      }
    }

    /// <summary>
    /// 绘制战斗奖励
    /// </summary>
    private void DrawIconFightReward()
    {
      label_fight_reward.text = McUsing.GetIl8N("winOrlose");
    }

    /// <summary>
    /// 绘制Mc名称
    /// </summary>
    private void DrawLabelMcName()
    {
      List<LD_McDetailTable> mcs = RyAbsFrame.GetRyData<McDetailData>().AllMcDetails;
      // Matches the record's McName against each table row's asset name. Find returns null when no
      // row matches.
      LD_McDetailTable mc = mcs.Find(a =>
      {
        return a.McAssestName.Equals(dtoFightRecord.McName);
      });
      // Falls back to the raw McName when the table has no row. A name absent from the table is
      // passed to GetIl8N unchanged.
      string chn = (mc == null) ? dtoFightRecord.McName : mc.NameCHN;
      label_mc_name.text = McUsing.GetIl8N(chn);
    }

    /// <summary>
    /// 绘制申请日期
    /// </summary>
    private void DrawLabelRequestTime()
    {
      label_request_time.text = dtoFightRecord.CreateDate;
    }

    /// <summary>
    /// 绘制消耗时间
    /// </summary>
    private void DrawLableWasteTime()
    {
      // Only the sponsor's spent time is shown, whichever side the user was on.
      label_waste_time.text = McUsing.ChangeToStringTime(dtoFightRecord.SponsorSpendTime);
    }

    /// <summary>
    /// 绘制战斗状态
    /// </summary>
    private void DrawLabelFightState()
    {
      string str = string.Empty;
      // Accept sets only the text and leaves the reward label's visibility as it was. Completed
      // shows the reward label, and Defualt and Refuse hide it.
      if (dtoFightRecord.AcceptStatus == FightAcceptStatus.Accept)
      {
        str = "已接受";
      }
      else if (dtoFightRecord.AcceptStatus == FightAcceptStatus.Completed)
      {
        str = "已完成";
        label_fight_reward.gameObject.SetActive(true);
      }
      else if (dtoFightRecord.AcceptStatus == FightAcceptStatus.Defualt)
      {
        str = "未接受";
        label_fight_reward.gameObject.SetActive(false);
      }
      else if (dtoFightRecord.AcceptStatus == FightAcceptStatus.Refuse)
      {
        str = "已拒绝";
        label_fight_reward.gameObject.SetActive(false);
      }
      // A status outside the four checked values leaves str empty, and that empty string is passed
      // to GetIl8N.
      label_fight_state.text = McUsing.GetIl8N(str);
    }

    /// <summary>
    /// 绘制“消耗时间”：
    /// </summary>
    private void DrawLabelWasteTimeTitle()
    {
      // The title is localized on every draw rather than once.
      label_waste_time_title.text = McUsing.GetIl8N("消耗时间:");
    }
  }
}
