/*
 * Shows one fight room as a list cell. GetElement binds the child labels and the MC texture once.
 * InitData takes the room from the item's data, and Draw hands off to DrawCell, which writes the
 * room's name, id, content, player counts and MC picture. ReDraw swaps in another room object and
 * repaints through the same DrawCell path.
 */
using Velmelor.View;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Implement
{
  /// <summary>
  /// 对战房间单元格
  /// </summary>
  public sealed class FightRoomCell : RyCell
  {
    /// <summary>
    /// 进入观看
    /// </summary>
    RyUEButton button_host;
    UILabel label_fighter_count;
    UILabel label_room_id;
    UILabel label_room_name;
    UILabel label_room_status;
    UILabel label_viewer_count;
    UILabel label_room_content;
    UISprite sprite_head;
    UISprite sprite_head_circle;
    UITexture texture_head;
    UITexture texture_mc;

    /// <summary>
    /// Set after the first lookup, so later GetElement calls reuse the bound widgets instead of
    /// searching the hierarchy again.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// The room being shown. InitData sets it from the item data, or ReDraw replaces it directly.
    /// </summary>
    private DtoFightRoom fightRoom;

    protected override void GetElement()
    {
      if (!isInit)
      {
        label_fighter_count = transform.FindChild("label_fighter_count").GetComponent<UILabel>();
        label_room_id = transform.FindChild("label_room_id").GetComponent<UILabel>();
        label_room_name = transform.FindChild("label_room_name").GetComponent<UILabel>();
        label_room_status = transform.FindChild("label_room_status").GetComponent<UILabel>();
        label_viewer_count = transform.FindChild("label_viewer_count").GetComponent<UILabel>();
        label_room_content = transform.FindChild("label_room_content").GetComponent<UILabel>();
        texture_mc = transform.FindChild("texture_mc").GetComponent<UITexture>();
        isInit = true;
      }
    }

    protected override void InitData()
    {
      // The as-cast gives null when the item data is not a DtoFightRoom, and DrawCell would then
      // fail on its first member access.
      fightRoom = ItemBase.data as DtoFightRoom;
    }

    protected override void Draw()
    {
      DrawCell();
    }

    /// <summary>
    /// 绘制界面
    /// </summary>
    private void DrawCell()
    {
      //多次查询，不利于性能
      UnityEngine.Texture texture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(fightRoom.McName, -1, null);
      // The MC texture is fetched from McDetailData by the room's McName on every draw.
      texture_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(fightRoom.McName, -1, null);
      label_room_name.text = fightRoom.RoomName;
      // Both counts come from list lengths, and a missing list is shown as 0; a Right list with 2
      // entries shows 对战者人数：2.
      label_fighter_count.text = "对战者人数：" + (fightRoom.Right == null ? 0 : fightRoom.Right.Count);
      label_viewer_count.text = "观看者人数：" + (fightRoom.Visitors == null ? 0 : fightRoom.Visitors.Count);
      label_room_content.text = fightRoom.RoomContent;
      label_room_id.text = fightRoom.RoomId.ToString();
    }

    /// <summary>
    /// Lets a caller push an updated room straight to the cell without going through InitData. It
    /// assumes GetElement has already bound the labels.
    /// </summary>
    public void ReDraw(DtoFightRoom room)
    {
      fightRoom = room;
      DrawCell();
    }
  }
}
