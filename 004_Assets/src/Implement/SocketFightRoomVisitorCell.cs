/*
 * Shows one watcher of a socket fight room: the nickname plus a head picture. The head is either a
 * named atlas sprite or a third-party texture taken from a shared dictionary in ExtraData.
 * InitData takes the user from the item data, and Draw chooses which head widget to show. Draw
 * also points the cell's UIButton hover and press effects at that widget.
 */
using Velmelor.View;
using Velmelor.Frame;
using System.Collections.Generic;
using Rycommon;
using Rycommon.Debug;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Implement
{
  /// <summary>
  /// 对战房间观看者单元格
  /// </summary>
  public sealed class SocketFightRoomVisitorCell : RyCell
  {
    private UILabel label_viewer_name;

    private UISprite sprite_viewer_head;
    private UITexture texture_viewer_head;
    private UIButton button;

    /// <summary>
    /// Guards GetElement, so the child lookups and the UIButton fetch happen once per cell
    /// instance.
    /// </summary>
    private bool isInit = false;
    private DtoUserExtend dtoUserExtend;

    protected override void GetElement()
    {
      if (!isInit)
      {
        label_viewer_name     = transform.FindChild("label_viewer_name").GetComponent<UILabel>();
        sprite_viewer_head    = transform.FindChild("sprite_viewer_head").GetComponent<UISprite>();
        texture_viewer_head   = transform.FindChild("texture_viewer_head").GetComponent<UITexture>();

        // The UIButton sits on the cell itself, not on a child, so the whole cell reacts to
        // presses.
        button = transform.GetComponent<UIButton>();
        isInit = true;
      }
    }

    protected override void InitData()
    {
      // The as-cast gives null for any other data type, and Draw would then fail on NickName.
      dtoUserExtend = ItemBase.data as DtoUserExtend;
    }

    protected override void Draw()
    {
     // Dictionary of third-party head textures keyed by user id. It is read only when the user has
     // no HeadImage; if it is missing, ContainsKey throws.
     Dictionary<int,UnityEngine.Texture> dictTexture = RyAbsFrame.GetRyData<ExtraData>().GetData<Dictionary<int, UnityEngine.Texture>>("SOCKET_FIGHT_ROOM_THRID_HEAD");

     label_viewer_name.text = dtoUserExtend.NickName;

     // An empty HeadImage means the user has no built-in sprite head, so the head must come from
     // the third-party texture dictionary.
     if (dtoUserExtend.HeadImage.IsNullOrEmpty())
     {
       if (dictTexture.ContainsKey(dtoUserExtend.Id))
       {
         sprite_viewer_head.gameObject.SetActive(false);
         texture_viewer_head.gameObject.SetActive(true);
         texture_viewer_head.mainTexture = dictTexture[dtoUserExtend.Id];
         button.tweenTarget = texture_viewer_head.gameObject;
         // The texture's name becomes the button's normalSprite, so the button refers back to the
         // texture now shown.
         button.normalSprite = texture_viewer_head.mainTexture.name;
       }
       else
       {
         // A user without HeadImage whose id is missing from the dictionary stops the draw. The
         // message carries the nickname, id and PngHeadMd5 for tracing.
         throw new System.Exception(string.Format("用户{0}，id为{1}，三方头像md5为：{2}\r\n并没有出现在头像字典中",
                  dtoUserExtend.NickName, dtoUserExtend.Id, dtoUserExtend.PngHeadMd5));
       }
     }
     else
     {
       // Built-in head: the sprite is shown, the texture is hidden, and the button targets the
       // sprite.
       sprite_viewer_head.gameObject.SetActive(true);
       texture_viewer_head.gameObject.SetActive(false);
       sprite_viewer_head.spriteName = dtoUserExtend.HeadImage;
       button.tweenTarget = sprite_viewer_head.gameObject;
       button.normalSprite = sprite_viewer_head.spriteName;
     }
    }
  }
}
