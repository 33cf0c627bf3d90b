/*
 * Shows one row of the head-to-head fight history from the logged-in user's point of view. The
 * opponent is on the left, with name, level, grade flag, avatar frame and head; the user is on the
 * right as 你. An arrow and the two spend times sit between them. Draw finds the user's role by
 * nickname and hands off to Sponsor or Accepter, which fill the opponent's side and return a win
 * or loss text. When the opponent has a third-party head MD5, the cell subscribes to the
 * Data_GetThridHeadSuccess event. GetThridHeadSuccess later swaps the head sprite for the
 * downloaded texture, and DestroyClean removes the subscription.
 */
using System;
using Velmelor.View;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Rycommon;
using Rycommon.Event;
using Rycommon.Debug;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Implement.View.ViewCell
{
  /// <summary>
  /// 对局历史记录
  /// </summary>
  public sealed class FightHistroyCell : RyCell
  {
    /// <summary>
    /// 战斗头像
    /// </summary>
    private UISprite sprite_fighter_head;

    /// <summary>
    /// 头像后面的圈
    /// </summary>
    private UISprite sprite_head_background;

    /// <summary>
    /// 有第三方头像
    /// </summary>
    private UITexture texture_fight_head;

    /// <summary>
    /// 比赛主机耗时
    /// </summary>
    private UILabel label_time_left;
    /// <summary>
    /// 比赛参与者耗时
    /// </summary>
    private UILabel label_time_right;
    /// <summary>
    /// 比赛主机昵称
    /// </summary>
    private UILabel label_name_left;
    /// <summary>
    /// 比赛参与者昵称
    /// </summary>
    private UILabel label_name_right;

    /// <summary>
    /// 请求时间
    /// </summary>
    private UILabel label_request_time;

    /// <summary>
    /// mod名称
    /// </summary>
    private UILabel label_mc_name;

    /// <summary>
    /// 比赛结果，比如输或赢
    /// </summary>
    private UILabel label_fight_result;

    /// <summary>
    /// ←或→ 箭头，判断你是比赛主机或参与者而发生改变。
    /// </summary>
    private UILabel label_temp_arrow;

    private UILabel label_fight_reward;

    /// <summary>
    /// 个人与个人的对战记录
    /// </summary>
    private DtoFightRecord dtoFightRecord;

    /// <summary>
    /// button_head receives clicks. uibutton_head is the UIButton that McUsing.GetUiButton returns
    /// for button_head, and its tweenTarget and normalSprite follow whichever head widget is
    /// visible.
    /// </summary>
    private RyUEButton button_head;
    private UIButton uibutton_head;

    /// <summary>
    /// 等级数字
    /// </summary>
    private UILabel label_exp_level;

    /// <summary>
    /// 荣誉等级旗帜
    /// </summary>
    private UISprite sprite_honor;

    /// <summary>
    /// 三方头像是否已经注册了事件
    /// </summary>
    private bool isRegistedThridHead;

    /// <summary>
    /// 当前使用者ID
    /// </summary>
    private int CurrentUserID;

    /// <summary>
    /// 自己的昵称
    /// </summary>
    private string MyName;

    private FightHistroyCell()
    {
    }

    /// <summary>
    /// Fills the row when the user is the sponsor, so the accepter becomes the opponent on the
    /// left. It returns 你赢了 when IsSucceed is true.
    /// </summary>
    private string Sponsor()
    {
      label_name_left.text = dtoFightRecord.AccepterNickName;
      label_exp_level.text = "Lv" + dtoFightRecord.AccepterExpLevel;
      // The accepter's rank score is turned into a grade through StaticGradeData, and that grade's
      // level string names the flag sprite.
      sprite_honor.spriteName = McUsing.GetGradeDesc(RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(dtoFightRecord.AccepteerRankScore)).GetGradeLevel();
      // An empty avatar box falls back to the head_outside_white frame.
      sprite_head_background.spriteName   = dtoFightRecord.AccepterAvatarBox.IsNullOrEmpty() ? "head_outside_white" : dtoFightRecord.AccepterAvatarBox;
      // With no third-party MD5, a local sprite head is drawn at once. Otherwise the head waits
      // for the download event.
      if (dtoFightRecord.AccpeterHeadMd5.IsNullOrEmpty())
      {
        OnLocalHead(dtoFightRecord.AcceptHead);
      }
      else
      {
        // The flag keeps the subscription to one per cell. CurrentUserID records whose texture
        // GetThridHeadSuccess will fetch.
        if (isRegistedThridHead == false)
        {
          CurrentUserID = dtoFightRecord.AccpeterId;
          RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, GetThridHeadSuccess, null);
          isRegistedThridHead = true;
        }
      }
      
      label_temp_arrow.text = "←";
      // A zero time on a completed fight is shown as 投降了 (surrendered), and otherwise the label is
      // hidden. For example, SponsorSpendTime 0 with status Completed shows 投降了 on the user's
      // right side.
      if (dtoFightRecord.SponsorSpendTime == 0)
      {
        if (dtoFightRecord.AcceptStatus == FightAcceptStatus.Completed)
        {
          label_time_right.text = McUsing.GetIl8N("投降了");
        }
        else
        {
          label_time_right.gameObject.SetActive(false);
        }
      }
      else
      {
        label_time_right.text = McUsing.ChangeToStringTime(dtoFightRecord.SponsorSpendTime);
      }
      // The same rule for the left side, using the accepter's time.
      if (dtoFightRecord.AcceptSpendTime == 0)
      {
        if (dtoFightRecord.AcceptStatus == FightAcceptStatus.Completed)
        {
          label_time_left.text = McUsing.GetIl8N("投降了");
        }
        else
        {
          label_time_left.gameObject.SetActive(false);
        }
      }
      else
      {
        label_time_left.text = McUsing.ChangeToStringTime(dtoFightRecord.AcceptSpendTime);
      }
    
      return dtoFightRecord.IsSucceed ? "你赢了" : "你输了";
    }

    /// <summary>
    /// Mirror of Sponsor for a user who is the accepter: the sponsor goes on the left and the times
    /// swap sides. The result is inverted, so both methods treat IsSucceed as a sponsor win.
    /// </summary>
    private string Accepter()
    {
      label_name_left.text = dtoFightRecord.SponsorNickName;
      label_exp_level.text = "Lv" + dtoFightRecord.SponsorExpLevel;
      sprite_honor.spriteName = McUsing.GetGradeDesc(RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(dtoFightRecord.SponsorRankScore)).GetGradeLevel();
      sprite_head_background.spriteName   = dtoFightRecord.SponsorAvatarBox.IsNullOrEmpty() ? "head_outside_white" : dtoFightRecord.SponsorAvatarBox;
      // Unlike Sponsor, the local head is set here directly. There is no head_000 fallback and no
      // defaultColor reset.
      UIButton button                 = McUsing.GetUiButton(button_head);
      if (dtoFightRecord.SponsorHeadMd5.IsNullOrEmpty())
      {
        ShowSpriteOrTexture(true);
        sprite_fighter_head.spriteName = dtoFightRecord.SponsorHead;
        button.tweenTarget              = sprite_fighter_head.gameObject;
        button.normalSprite             = sprite_fighter_head.spriteName;
      }
      else
      {
        if (isRegistedThridHead == false)
        {
          CurrentUserID = dtoFightRecord.SponsorId;
          RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, GetThridHeadSuccess, null);
          isRegistedThridHead = true;
        }
      }
      label_temp_arrow.text = "→";
      // The user's own time, AcceptSpendTime, goes to the right label, and the sponsor's goes to
      // the left.
      if (dtoFightRecord.AcceptSpendTime == 0)
      {
        if (dtoFightRecord.AcceptStatus == FightAcceptStatus.Completed)
        {
          label_time_right.text = McUsing.GetIl8N("投降了");
        }
        else
        {
          label_time_right.gameObject.SetActive(false);
        }
      }
      else
      {
        label_time_right.text = McUsing.ChangeToStringTime(dtoFightRecord.AcceptSpendTime);
      }
      if (dtoFightRecord.SponsorSpendTime == 0)
      {
        if (dtoFightRecord.AcceptStatus == FightAcceptStatus.Completed)
        {
          label_time_left.text = McUsing.GetIl8N("投降了");
        }
        else
        {
          label_time_left.gameObject.SetActive(false);
        }
      }
      else
      {
        label_time_left.text = McUsing.ChangeToStringTime(dtoFightRecord.SponsorSpendTime);
      }
      return dtoFightRecord.IsSucceed ? "你输了" : "你赢了";
    }

    /// <summary>
    /// 输球赢球，根据战斗状态判断。
    /// 还没有战斗时应该绘制出战斗状态
    /// </summary>
    private string DrawFightState()
    {
      // Gives the localized acceptance status for fights that are not completed. Any other enum
      // value yields an empty string.
      switch (dtoFightRecord.AcceptStatus)
      {
        case FightAcceptStatus.Accept:
          return McUsing.GetIl8N("已接受");
        case FightAcceptStatus.Completed:
          return McUsing.GetIl8N("已完成");
        case FightAcceptStatus.Defualt:
          return McUsing.GetIl8N("未接受");
        case FightAcceptStatus.Refuse:
          return McUsing.GetIl8N("已拒绝");
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// There is no guard, so lookups repeat on every call. uibutton_head is bound here, and
    /// OnLocalHead and GetThridHeadSuccess need it.
    /// </summary>
    protected override void GetElement()
    {
      label_time_left         = transform.FindChild("label_time_left").GetComponent<UILabel>();
      label_time_right        = transform.FindChild("label_time_right").GetComponent<UILabel>();
      label_name_left         = transform.FindChild("label_name_left").GetComponent<UILabel>();
      label_request_time      = transform.FindChild("label_request_time").GetComponent<UILabel>();
      label_temp_arrow        = transform.FindChild("label_temp_arrow").GetComponent<UILabel>();
      label_fight_result      = transform.FindChild("label_fight_result").GetComponent<UILabel>();
      sprite_fighter_head     = transform.FindChild("button_head/sprite_fighter_head").GetComponent<UISprite>();
      texture_fight_head      = transform.FindChild("button_head/texture_fight_head").GetComponent<UITexture>();
      label_name_right        = transform.FindChild("label_name_right").GetComponent<UILabel>();
      label_mc_name           = transform.FindChild("label_mc_name").GetComponent<UILabel>();
      button_head             = transform.FindChild("button_head").GetComponent<RyUEButton>();
      sprite_honor            = transform.FindChild("button_head/sprite_honor").GetComponent<UISprite>();
      label_exp_level         = transform.FindChild("button_head/label_exp_level").GetComponent<UILabel>();
      sprite_head_background  = transform.FindChild("button_head/sprite_head_background").GetComponent<UISprite>();
      uibutton_head = McUsing.GetUiButton(button_head);
    }

    protected override void InitData()
    {
      dtoFightRecord = ItemBase.data as DtoFightRecord;
    }

    protected override void Draw()
    {
      // MyName is cached so HeadAndTime can tell the user's role later.
      MyName = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;
      label_name_right.text  = McUsing.GetIl8N("你");
      label_name_right.color = UnityEngine.Color.white;
      // Only an exact sponsor nickname match counts as sponsor. Every other record goes to
      // Accepter, including one where neither nickname matches.
      string result = dtoFightRecord.SponsorNickName.Equals(MyName) ? Sponsor() : Accepter();
      // The MC asset name is mapped to its Chinese name before localizing.
      string chn = RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(dtoFightRecord.McName);
      label_mc_name.text      = McUsing.GetIl8N(chn);
      // The win or loss text appears only for completed fights. Other fights show their status.
      if (dtoFightRecord.AcceptStatus == FightAcceptStatus.Completed)
      {
        label_fight_result.text = McUsing.GetIl8N(result);
      }
      else
      {
        label_fight_result.text = DrawFightState();
      }

      // DateTime.Parse throws FormatException on a string it cannot read, and only the date part
      // is kept for display.
      DateTime time = DateTime.Parse(dtoFightRecord.CreateDate);
      label_request_time.text = time.ToString("yyyy-MM-dd");

      // Assignment replaces any earlier handler, so redraws do not stack click callbacks.
      button_head.OnClicked = new EventDelegate.Callback(OnClickHead);
    }

    /// <summary>
    /// 是显示Sprite还是Texture
    /// </summary>
    private void ShowSpriteOrTexture(bool isSprite)
    {
      sprite_fighter_head.gameObject.SetActive(isSprite);
      texture_fight_head.gameObject.SetActive(!isSprite);
    }

    private void OnLocalHead(string headName)
    {
      sprite_fighter_head.gameObject.SetActive(true);
      texture_fight_head.gameObject.SetActive(false);
      // An empty head name falls back to the head_000 sprite.
      sprite_fighter_head.spriteName = headName.IsNullOrEmpty() ? "head_000" : headName;
      uibutton_head.tweenTarget = sprite_fighter_head.gameObject;
      uibutton_head.normalSprite = sprite_fighter_head.spriteName;
      uibutton_head.defaultColor = UnityEngine.Color.white;
    }

    private void GetThridHeadSuccess(RyEventData eventData)
    {
      // The texture is looked up for CurrentUserID, not for the event's data. A null result shows
      // the default local head instead.
      UnityEngine.Texture2D texture2d = RyAbsFrame.GetRyData<McThridHeadData>().GetThridHead(CurrentUserID);
      if (texture2d == null)
      {
        OnLocalHead(string.Empty);
      }
      else
      {
        try
        {
          sprite_fighter_head.gameObject.SetActive(false);
          texture_fight_head.gameObject.SetActive(true);
          texture_fight_head.mainTexture = texture2d;
          uibutton_head.tweenTarget       = texture_fight_head.gameObject;
          uibutton_head.normalSprite      = texture_fight_head.mainTexture.name;
          uibutton_head.defaultColor      = UnityEngine.Color.white;
        }
        catch (Exception)
        {
          // Logs this component's name, then rethrows so the failure still propagates.
          RyDebuger.LogError(name);
          throw;
        }
      }
    }

    private void OnClickHead()
    {
      string nickName = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;
      // The opponent is whichever nickname is not the user's; a user who is not the sponsor visits
      // the sponsor.
      string visitNickName = dtoFightRecord.SponsorNickName.Equals(nickName)
        ? dtoFightRecord.AccepterNickName 
        : dtoFightRecord.SponsorNickName;
      RyAbsFrame.GetRyData<AbsUserData>().RequestOtherVistingCard(visitNickName);
    }

    /// <summary>
    /// 清理事件，防止内部事件对象change
    /// </summary>
    public override void DestroyClean()
    {
      // Unsubscribes only if Sponsor or Accepter subscribed. Resetting the flag lets the next draw
      // subscribe again.
      if (isRegistedThridHead)
      {
        isRegistedThridHead = false;
        RyAbsFrame.ExRemoveEvent(EventCode.Data_GetThridHeadSuccess, GetThridHeadSuccess, null);
      }
    }

    /// <summary>
    /// 耗时及头像对齐
    /// </summary>
    public void HeadAndTime()
    {
      // Another layout that writes each player's time two line breaks under their nickname, so the
      // name labels carry the times. It overwrites the 你 text set in Draw and relies on MyName
      // from Draw, so Draw must run first.
      bool isSelf = dtoFightRecord.SponsorNickName.Equals(MyName);
      if (isSelf)
      {
        label_name_left.text  = dtoFightRecord.AccepterNickName + "\r\n\r\n"
                                                                + McUsing.ChangeToStringTime(dtoFightRecord.AcceptSpendTime);
        label_name_right.text = dtoFightRecord.SponsorNickName + "\r\n\r\n"
                                                               + McUsing.ChangeToStringTime(dtoFightRecord.SponsorSpendTime);
        label_temp_arrow.text = "←";
      }
      else
      {
        label_name_left.text  = dtoFightRecord.SponsorNickName+ "\r\n\r\n"
                                                               + McUsing.ChangeToStringTime(dtoFightRecord.SponsorSpendTime);
        label_name_right.text = dtoFightRecord.AccepterNickName+ "\r\n\r\n"
                                                                + McUsing.ChangeToStringTime(dtoFightRecord.AcceptSpendTime);
        label_temp_arrow.text = "→";
      }
    }
  }
}
