/*
 * Shows one fighter in a socket fight room: a head sprite or texture, a name label and a panel of
 * six action buttons, each with its own label. GetElement looks up every widget once by path under
 * the cell's transform. InitData reads nothing from the item data. Draw then attaches a private
 * click handler to each of the six buttons.
 */
using Velmelor.View;
using Velmelor.UIExtendFrame.Ngui;

namespace Implement
{
  public sealed class FightSocketFighterCell : RyCell
  {
    UISprite sprite_head;
    UITexture texture_head;
    UILabel label_fighter_name;
    UIWidget widget_detail_button;

    RyUEButton button_to_viewer;
    UILabel label_to_viewer;
    RyUEButton button_to_creater;
    UILabel label_to_creater;
    RyUEButton button_apply_friend;
    UILabel label_apply_friend;
    RyUEButton button_kick_out;
    UILabel label_kick_out;
    RyUEButton button_send_gift;
    UILabel label_send_gift;
    RyUEButton button_visiting_card;
    UILabel label_visiting_card;

    /// <summary>
    /// Guards GetElement, so the path lookups run only on the first call for this cell instance.
    /// </summary>
    private bool isInit = false;

    protected override void GetElement()
    {
      // Every later call skips the block and keeps the references found the first time.
      if (!isInit)
      {
        sprite_head           = transform.FindChild("sprite_head").GetComponent<UISprite>();
        texture_head          = transform.FindChild("texture_head").GetComponent<UITexture>();
        label_fighter_name    = transform.FindChild("label_fighter_name").GetComponent<UILabel>();
        //详细按钮控制底板
        widget_detail_button  = transform.FindChild("widget_detail_button").GetComponent<UIWidget>();
        // These paths are relative to the cell and nest under widget_detail_button. If a button or
        // label is renamed or moved in the prefab, FindChild finds nothing and the GetComponent
        // call on that missing child throws a NullReferenceException.
        button_to_viewer      = transform.FindChild("widget_detail_button/button_to_viewer").GetComponent<RyUEButton>();
        label_to_viewer       = transform.FindChild("widget_detail_button/button_to_viewer/label_to_viewer").GetComponent<UILabel>();
        button_to_creater     = transform.FindChild("widget_detail_button/button_to_creater").GetComponent<RyUEButton>();
        label_to_creater      = transform.FindChild("widget_detail_button/button_to_creater/label_to_creater").GetComponent<UILabel>();
        button_apply_friend   = transform.FindChild("widget_detail_button/button_apply_friend").GetComponent<RyUEButton>();
        label_apply_friend    = transform.FindChild("widget_detail_button/button_apply_friend/label_apply_friend").GetComponent<UILabel>();
        button_kick_out       = transform.FindChild("widget_detail_button/button_kick_out").GetComponent<RyUEButton>();
        label_kick_out        = transform.FindChild("widget_detail_button/button_kick_out/label_kick_out").GetComponent<UILabel>();
        button_send_gift      = transform.FindChild("widget_detail_button/button_send_gift").GetComponent<RyUEButton>();
        label_send_gift       = transform.FindChild("widget_detail_button/button_send_gift/label_send_gift").GetComponent<UILabel>();
        button_visiting_card  = transform.FindChild("widget_detail_button/button_visiting_card").GetComponent<RyUEButton>();
        label_visiting_card   = transform.FindChild("widget_detail_button/button_visiting_card/label_visiting_card").GetComponent<UILabel>();
        isInit = true;
      }
    }

    /// <summary>
    /// The cell takes nothing from ItemBase.data, so what it shows does not depend on the item it
    /// is bound to.
    /// </summary>
    protected override void InitData()
    {
      //不拿数据包
    }

    protected override void Draw()
    {
      // The handlers are assigned, not added, so drawing the same cell several times leaves each
      // button with one handler rather than a growing chain.
      button_to_viewer.OnClicked    = OnClickButtonToViewer;
      button_to_creater.OnClicked   = OnClickButtonToCreater;
      button_apply_friend.OnClicked = OnClickButtonApplyFriend;
      button_kick_out.OnClicked     = OnClickButtonKickOut;
      button_send_gift.OnClicked    = OnClickButtonSendGift;
      button_visiting_card.OnClicked= OnClickButtonVisitingCard;
    }

    private void OnClickButtonToViewer()
    {
    }
    private void OnClickButtonToCreater()
    {
    }
    private void OnClickButtonApplyFriend()
    {
    }
    private void OnClickButtonKickOut()
    {
    }
    private void OnClickButtonSendGift()
    {
    }
    private void OnClickButtonVisitingCard()
    {
      
    }
  }
}
