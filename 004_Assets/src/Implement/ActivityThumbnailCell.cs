/*
 * Shows one activity thumbnail. InitData takes the LocalActivityTexture, GetElement finds the
 * texture widget once behind isInit, and Draw assigns the stored texture to it.
 */
namespace Implement
{
    using Velmelor.View;
    using UnityEngine;

    public sealed class ActivityThumbnailCell : RyCell
    {
        private bool isInit;
        private LocalActivityTexture localActivityTexture;
        private UITexture texture_thumbnal;

        protected override void Draw()
        {
            // Throws if the item data was not a LocalActivityTexture, because the `as` cast then
            // leaves the field null.
            this.texture_thumbnal.mainTexture = this.localActivityTexture.texture;
        }

        protected override void GetElement()
        {
            if (!this.isInit)
            {
                this.texture_thumbnal = base.transform.FindChild("texture_thumbnal").GetComponent<UITexture>();
                this.isInit = true;
            }
        }

        protected override void InitData()
        {
            this.localActivityTexture = base.ItemBase.data as LocalActivityTexture;
        }
    }
}
