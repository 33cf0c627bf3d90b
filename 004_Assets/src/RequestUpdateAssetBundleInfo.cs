/*
 * Tracks the total bytes downloaded across a set of asset bundles and reports the running and
 * total counts through OnGetAssetBundleProgess. SetBridgeProgess must be called before
 * PushProgess, because it creates the per-bundle counters and sums the total.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public sealed class RequestUpdateAssetBundleInfo
{
    public Action<int, int> OnGetCatalogProgess;
    public Action<int, int> OnGetAssetBundleProgess;
    public Action OnFinish;

    Dictionary<string, int> BridgeProgessDic;

    private int MaxProgessBytes;
    private int CurretnProgessBytes;
    public RequestUpdateAssetBundleInfo()
    {
    }
    public RequestUpdateAssetBundleInfo(Action<int, int> onGetCatalogProgess, Action<int, int> onGetAssetBundleProgess, Action onFinish)
    {
        this.OnGetAssetBundleProgess = onGetAssetBundleProgess;
        this.OnGetCatalogProgess = onGetCatalogProgess;
        this.OnFinish = onFinish;
    }

    /// <summary>
    /// 设置桥接进度
    /// </summary>
    public void SetBridgeProgess(List<string> list, Dictionary<string, AssetBundleDetailSingleForServer> detail)
    {
        // A duplicate name in list makes ToDictionary throw, and every name must also be a key in
        // detail.
        BridgeProgessDic = list.ToDictionary(ab => ab, ab => 0);
        list.ForEach(item => {
            MaxProgessBytes += detail[item].FileSize;
        });
        Debug.Log(string.Format("总下载字节数：" + MaxProgessBytes));

        OnGetAssetBundleProgess.Invoke(0, MaxProgessBytes);
    }

    public void PushProgess(string name, int doneBytes)
    {
        var oldBytes = BridgeProgessDic[name];
        BridgeProgessDic[name] = doneBytes;
        // doneBytes is the bundle's cumulative count, so only the change is added. For example,
        // 300 then 500 for one bundle adds 200 to the total.
        CurretnProgessBytes += (doneBytes - oldBytes);
        OnGetAssetBundleProgess.Invoke(CurretnProgessBytes, MaxProgessBytes);
    }
}
