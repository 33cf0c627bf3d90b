/*
 * Carries one asset load: what to load and how (async, unload mode, forcing an AssetBundle), and
 * later the loaded object. The loader passes the result to ReceiveAsset, which stores it before
 * calling the optional callback with the request itself, so the callback can read the object
 * through GetAsset or GetGameObject.
 */
using UnityEngine;

namespace Velmelor.Asset
{
    /// <summary>
    /// 资源加载请求
    /// <para>资源池路径为 资源类型/资源名</para>
    /// </summary>
    public class RyAssetRequest
    {
        private readonly RyLoadRquestCallback callback;
        private Object asset;

        public RyAssetRequest(RyAssetType assetType, string assetName, string assetBundleFileName, RyLoadRquestCallback callback = null,
            bool isAsyncLoad = true, bool isAllUnload = true, bool forceAssetBundle = false)
        {
            AssetType = assetType;
            AssetName = assetName;
            AssetBundleFileName = assetBundleFileName;
            this.callback = callback;
            IsAsyncLoad = isAsyncLoad;
            IsAllUnload = isAllUnload;
            ForceAssetBundle = forceAssetBundle;
        }

        public RyAssetType AssetType { get; private set; }

        public string AssetName { get; private set; }

        public string AssetBundleFileName { get; private set; }

        public bool IsAsyncLoad { get; private set; }

        public bool IsAllUnload { get; private set; }

        public bool ForceAssetBundle { get; private set; }

        public string ResourcePath
        {
            // Uses the AssetType member's name as ToString gives it, then a slash and AssetName.
            get { return AssetType + "/" + AssetName; }
        }

        /// <summary>
        /// 资源加载完成
        /// </summary>
        public void ReceiveAsset(Object loadedAsset)
        {
            // The asset is stored before the callback runs, so GetAsset inside the callback
            // already sees it; with no callback the request only keeps the object.
            asset = loadedAsset;
            if (callback != null)
            {
                callback(this);
            }
        }

        public T GetAsset<T>() where T : Object
        {
            // Returns null both when nothing has been received yet and when the asset is not a T.
            return asset as T;
        }

        /// <summary>
        /// 以加载的预设实例化对象
        /// </summary>
        public GameObject GetGameObject()
        {
            var prefab = asset as GameObject;
            if (prefab == null)
            {
                return null;
            }
            // 实例以资源名命名（魔方按 McRoot.name 查找其 StaticCalculate 与零件表）
            var go = Object.Instantiate(prefab);
            // Renaming replaces the name Unity gives a clone, which ends in (Clone); each call
            // makes a new instance.
            go.name = AssetName;
            return go;
        }
    }
}
