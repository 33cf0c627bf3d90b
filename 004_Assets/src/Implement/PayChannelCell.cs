/*
 * Shows one payment channel, choosing its icon from the channel value's string form.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;
using Velmelor.View;

namespace Implement
{
    public sealed class PayChannelCell : RyCell
    {
        #region UIElements

//WELRORIA AutoBuild{

		private UILabel label_name;
		private UISprite sprite_channel;

//WELRORIA AutoBuild}

        #endregion

        #region Method
        private bool isInit = false;
        private Dto_PayChannel dtochannel;

        protected override void GetElement()
        {
            if (!isInit)
            {
// WELRORIA AutoBuild{

		label_name = transform.FindChild("label_name").GetComponent<UILabel>();
		sprite_channel = transform.FindChild("sprite_channel").GetComponent<UISprite>();

// WELRORIA AutoBuild}
                isInit = true;
            }
        }

        protected override void InitData()
        {
            // The direct cast throws if the bound data is not a Dto_PayChannel, unlike the 'as'
            // casts in the other cells.
            dtochannel = (Dto_PayChannel)ItemBase.data;
        }

        protected override void Draw()
        {
            // The sprite name is the channel's ToString text, so the atlas needs a sprite with
            // exactly that name.
            sprite_channel.spriteName = dtochannel.ToString();
        }
        #endregion
    }
}
