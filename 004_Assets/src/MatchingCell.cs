/*
 * Renders one matched player from a DtoResp_Mate: name, time spent, nationality flag, world rank,
 * sex icon, step count and avatar. Draw fills the widgets. DrawHead then either shows a local
 * sprite or subscribes OnThridHead to Data_GetThridHeadSuccess so a third-party picture can
 * replace it. DestroyClean removes that subscription, and isRegistedThridHead tracks whether one
 * exists.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.View;
using Rycommon;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Extend;

public class MatchingCell : RyCell
{
    private DtoResp_Mate RespMate;

    private UISprite sprite_head;
    private UISprite sprite_nationality;
    private UISprite sprite_sex;

    private UILabel label_world_rank;
    private UILabel label_time;
    private UILabel label_player_name;
    private UILabel label_step;

    private UITexture texture_head;

    private bool isRegistedThridHead;

    protected override void GetElement()
    {
        label_time = transform.FindChild("label_time").GetComponent<UILabel>();
        label_player_name = transform.FindChild("label_player_name").GetComponent<UILabel>();
        sprite_head = transform.FindChild("sprite_head").GetComponent<UISprite>();
        texture_head = transform.FindChild("texture_head").GetComponent<UITexture>();
        sprite_nationality = transform.FindChild("sprite_nationality").GetComponent<UISprite>();
        label_world_rank = transform.FindChild("label_world_rank").GetComponent<UILabel>();
        sprite_sex = transform.FindChild("sprite_sex").GetComponent<UISprite>();
        label_step = transform.FindChild("label_step").GetComponent<UILabel>();
    }

    protected override void InitData()
    {
        RespMate = ItemBase.data as DtoResp_Mate;
    }

    protected override void Draw()
    {
        label_player_name.text = RespMate.NickName;
        label_time.text = McUsing.ChangeToStringTime(RespMate.SpendTime);
        sprite_nationality.spriteName = RespMate.Nationality;
        // A negative rank shows a dash; zero and above print as numbers, e.g. -1 shows "—" and 12
        // shows "12".
        label_world_rank.text = RespMate.WolrdRank < 0 ? "—" : RespMate.WolrdRank.ToString();
        // Null, empty or the literal "None" all use the "no_sex" sprite; any other value is used
        // as the sprite name itself.
        if (RespMate.Sex.IsNullOrEmpty()||RespMate.Sex.Equals("None"))
        {
            sprite_sex.spriteName = "no_sex";
        }
        else
        {
            sprite_sex.spriteName = RespMate.Sex;
        }
        label_step.text = McUsing.GetIl8N("步数:{0}", RespMate.SpendStep.ToString());
        DrawHead();
    }

    private void DrawHead()
    {
        // Without a third-party MD5 the local sprite is drawn and no subscription is made.
        if (RespMate.ThirdHeadMd5.IsNullOrEmpty())
        {
            OnLocalHead();
            return;
        }

        // The flag stops a redraw from subscribing twice; until the event fires, the head keeps
        // whatever it showed before.
        if (isRegistedThridHead == false)
        {
            RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, OnThridHead);
            isRegistedThridHead = true;
        }
    }

    public override void DestroyClean()
    {
        if (isRegistedThridHead)
        {
            isRegistedThridHead = false;
            RyAbsFrame.ExRemoveEvent(EventCode.Data_GetThridHeadSuccess, OnThridHead);
        }
    }

    private void OnLocalHead()
    {
        sprite_head.gameObject.SetActive(true);
        texture_head.gameObject.SetActive(false);
        sprite_head.spriteName = RespMate.HeadImage.IsNullOrEmpty() ? "head_000" : RespMate.HeadImage;
    }

    private void OnThridHead(RyEventData eventData)
    {
        // Every success event looks up this cell's own UserId; a null texture is logged with the
        // player's nickname and the local sprite is used instead.
        var texture = RyAbsFrame.GetRyData<McThridHeadData>().GetThridHead(RespMate.UserId);
        if (texture == null)
        {
            RyDebuger.LogError(string.Format("【{0}】的三方头像为空，转为使用默认头像", RespMate.NickName));
            OnLocalHead();
        }
        else
        {
            sprite_head.gameObject.SetActive(false);
            texture_head.gameObject.SetActive(true);
            texture_head.mainTexture = texture;
        }
    }
}
