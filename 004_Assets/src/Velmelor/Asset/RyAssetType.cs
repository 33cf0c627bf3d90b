/*
 * Byte-backed list of asset kinds, plus the callback signature that is handed an asset request.
 */
namespace Velmelor.Asset
{
    public enum RyAssetType : byte
    {
        View,
        Music,
        Texture,
        Sound_Effect,
        Scene,
        Effect,
        Model,
        Video,
        LocalDataList,
    }

    public delegate void RyLoadRquestCallback(RyAssetRequest ryAssetRequest);
}
