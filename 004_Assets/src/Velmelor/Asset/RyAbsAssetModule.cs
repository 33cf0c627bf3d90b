/*
 * Serves asset requests that arrive as events, loading objects from Resources or from AssetBundle
 * files, either synchronously or through coroutines. It caches loaded objects by asset name and
 * opened bundles by file name. A load request checks the object cache first and then picks the
 * Resources path or the bundle path; most loaders cache the object and hand it to the request's
 * ReceiveAsset callback, and unload requests remove entries from those caches. Bundle files come
 * from the sandbox folder when a file of that name was listed there at construction, and from
 * streaming assets otherwise. A separate update path downloads the server's bundle catalogue,
 * compares MD5 hashes with the sandbox files and writes changed bundles into the sandbox.
 */
using Velmelor.Extend;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Rycommon;
using Rycommon.Debug;
using Rycommon.Data;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Frame;

namespace Velmelor.Asset
{
    /// <summary>
    /// 资源缓存，对资源的加载，释放
    /// </summary>
    public abstract class RyAbsAssetModule : Rycommon.Frame.RyAbsModule
    {
        /// <summary>
        /// Declared readonly as true, so in this code a request without ForceAssetBundle goes
        /// through Resources, and OnUnload stops after dropping the cached object.
        /// </summary>
        readonly bool isResourcesLoad = true;          //加载ab包和资源池的设置，为真则只从资源池中加载，为假则只从Asset中加载
        /// <summary>
        /// Shared by all bundle loads: SetLoadPath writes it just before a file is opened, and the
        /// error messages read whatever path was set last.
        /// </summary>
        string assetBundlePath;                                 //资源包路径
        /// <summary>
        /// Keyed by the request's AssetName, not by its ResourcePath, so a cache hit only needs the
        /// same name.
        /// </summary>
        readonly Dictionary<string, UnityEngine.Object> assetDictionary = new Dictionary<string, UnityEngine.Object>(); //缓存以键值对的方式读取
        /// <summary>
        /// Opened bundles keyed by AssetBundleFileName; a bundle is stored here only when its
        /// request did not set IsAllUnload.
        /// </summary>
        readonly Dictionary<string, AssetBundle> assetBundleDictionary = new Dictionary<string, AssetBundle>();
        /// <summary>
        /// Filled by RequestUpdateAssetBundle with the hash of each bundle named in a manifest
        /// saved earlier in the sandbox.
        /// </summary>
        System.Collections.Generic.Dictionary<string, UnityEngine.Hash128> CurrentAssetBundleHashDic = new System.Collections.Generic.Dictionary<string, UnityEngine.Hash128>();
        readonly List<string> sandboxAssetBundleList;

        protected RyAbsAssetModule()
        {
            // The sandbox file list is read once here, so bundles written to the sandbox later are
            // not seen by SetLoadPath on this instance.
            sandboxAssetBundleList = RyUnityPath.SandboxAssetBundlePath.GetAllFileName();
        }

        void OnLoad(RyEventData ryEventData)
        {
            var request = ryEventData.GetEventData<RyAssetRequest>();
            LoadAsset(request);
        }

        void OnUnload(RyEventData ryEventData)
        {
            var request = ryEventData.GetEventData<RyAssetRequest>();
            // Indexing the cache throws when nothing is stored under AssetName, so an unload has
            // to follow a completed load of the same name.
            var unloadObj = assetDictionary[request.AssetName];
            assetDictionary.Remove(request.AssetName);
            // Under Resources loading only the cache entry is dropped; the bundle steps below run
            // only when the field is false.
            if (isResourcesLoad)
            {
                return;
            }

            var unloadAssetBundle = assetBundleDictionary[request.AssetBundleFileName];
            assetBundleDictionary.Remove(request.AssetBundleFileName);
            // IsAllUnload goes to AssetBundle.Unload: true also destroys objects loaded from the
            // bundle and false leaves them alive. UnloadUnusedAssets then frees whatever is no
            // longer referenced.
            unloadAssetBundle.Unload(request.IsAllUnload);
            Resources.UnloadUnusedAssets();
        }

        void SetLoadPath(string fileName)
        {
            // Sandbox copies take priority over streaming assets. For example, when a file named
            // ui was listed in the sandbox, the path becomes SandboxAssetBundlePath + ui;
            // otherwise it becomes StreamingAssetBundlePath + ui.
            assetBundlePath = sandboxAssetBundleList.Contains(fileName)
                ? RyUnityPath.SandboxAssetBundlePath + fileName
                : RyUnityPath.StreamingAssetBundlePath + fileName;
        }

        void LoadAsset(RyAssetRequest ryAssetRequest)
        {
            // The cache is checked before a source is chosen, so an object loaded once from either
            // source is returned for any later request with the same AssetName, even one that sets
            // ForceAssetBundle.
            if (assetDictionary.ContainsKey(ryAssetRequest.AssetName))
            {
                ryAssetRequest.ReceiveAsset(assetDictionary[ryAssetRequest.AssetName]);
            }
            else if (ryAssetRequest.ForceAssetBundle)
            {
                // ForceAssetBundle overrides the isResourcesLoad setting for this one request.
                AssetBundleLoad(ryAssetRequest);
            }
            else if (isResourcesLoad)
            {
                ResourceLoad(ryAssetRequest);
            }
            else
            {
                AssetBundleLoad(ryAssetRequest);
            }
        }

        void ResourceLoad(RyAssetRequest ryAssetRequest)
        {
            if (ryAssetRequest.IsAsyncLoad)
            {
                // Asynchronous Resources loads run as a coroutine on RyMonoAssist, so the result
                // reaches ReceiveAsset in a later frame.
                RyAbsFrame.RyMonoAssist.StartCoroutine(ResourcesAsyncLoad(ryAssetRequest));
            }
            else
            {
                ResourcesSyncLoad(ryAssetRequest);
            }
        }

        void AssetBundleLoad(RyAssetRequest ryAssetRequest)
        {
            if (ryAssetRequest.IsAsyncLoad)
            {
                AssetBundleAsyncLoad(ryAssetRequest);
            }
            else
            {
                AssetBundleSyncLoad(ryAssetRequest);
            }
        }
        /// <summary>
        /// 异步从资源池加载，资源池加载只有为真的时候才有效
        /// </summary>
        IEnumerator ResourcesAsyncLoad(RyAssetRequest ryAssetRequest)
        {
            // Without a request or an AssetName the coroutine ends quietly and no callback is
            // made.
            if (ryAssetRequest == null || ryAssetRequest.AssetName == null)
            {
                yield break;
            }
            // ResourcePath selects what to load, while AssetName serves only as the cache key and
            // in log text.
            ResourceRequest resourceRequest = Resources.LoadAsync(ryAssetRequest.ResourcePath);
            yield return resourceRequest;
            // On failure the error is logged and ReceiveAsset is never called, so the requester
            // gets no answer.
            if (resourceRequest.asset == null)
            {
                RyDebuger.LogError(string.Format("目标资源{0}加载失败!", ryAssetRequest.AssetName));
                yield break;
            }
            var asset = resourceRequest.asset;
            CacheAsset(asset, ryAssetRequest);
            ryAssetRequest.ReceiveAsset(asset);
        }

        void ResourcesSyncLoad(RyAssetRequest ryAssetRequest)
        {
            // The result is cached and delivered as returned, without the null check that the
            // coroutine version makes.
            var refAsset = Resources.Load(ryAssetRequest.ResourcePath);
            CacheAsset(refAsset, ryAssetRequest);
            ryAssetRequest.ReceiveAsset(refAsset);
        }

        #region 异步加载Asset包
        /// <summary>
        /// AssetBundle异步加载
        /// </summary>
        void AssetBundleAsyncLoad(RyAssetRequest ryAssetRequest)
        {
            // A bundle already open under AssetBundleFileName is reused; otherwise the file is
            // opened and may be kept for next time.
            var isCache = assetBundleDictionary.ContainsKey(ryAssetRequest.AssetBundleFileName);
            RyAbsFrame.RyMonoAssist.StartCoroutine(isCache ? AssetBundleAsyncFormCache(ryAssetRequest) : AssetBundleAsyncFormFile(ryAssetRequest));
        }

        IEnumerator AssetBundleAsyncFormCache(RyAssetRequest ryAssetRequest)
        {
            // Reads the asset from the bundle that is already open, leaving the stored bundle in
            // place.
            var assetLoadRequest = assetBundleDictionary[ryAssetRequest.AssetBundleFileName].LoadAssetAsync(ryAssetRequest.AssetName);
            yield return assetLoadRequest;
            if (assetLoadRequest != null)
            {
                var asset = assetLoadRequest.asset;
                CacheAsset(asset, ryAssetRequest);
                ryAssetRequest.ReceiveAsset(asset);
            }
            else
            {
                RyDebuger.LogError(string.Format("目标路径{0}加载失败!", assetBundlePath));
            }
        }

        IEnumerator AssetBundleAsyncFormFile(RyAssetRequest ryAssetRequest)
        {
            // SetLoadPath has to run first because it fills assetBundlePath for the open call
            // below.
            SetLoadPath(ryAssetRequest.AssetBundleFileName);
            var assetBundleCreateRequest = AssetBundle.LoadFromFileAsync(assetBundlePath);
            yield return assetBundleCreateRequest;
            var assetBundle = assetBundleCreateRequest.assetBundle;
            // A missing or unreadable file leaves assetBundle null, and the request then gets no
            // callback.
            if (assetBundle == null)
            {
                RyDebuger.LogError(string.Format("目标资源文件{0}为空", assetBundlePath));
                yield break;
            }
            var assetLoadRequest = assetBundle.LoadAssetAsync(ryAssetRequest.AssetName);
            yield return assetLoadRequest;
            if (assetLoadRequest == null)
            {
                RyDebuger.LogError(string.Format("目标资源{0}为空", ryAssetRequest.AssetName));
                yield break;
            }
            var asset = assetLoadRequest.asset;
            CacheAsset(asset, ryAssetRequest);
            // The object is cached before the bundle is stored or unloaded, and because the unload
            // path passes false, the cached object stays usable.
            CacheAssetBundleOrUnload(assetBundle, ryAssetRequest);
            ryAssetRequest.ReceiveAsset(asset);
        }

        #endregion
        #region 同步加载Assets
        /// <summary>
        /// AssetBundle同步加载
        /// </summary>
        void AssetBundleSyncLoad(RyAssetRequest ryAssetRequest)
        {
            var isCache = assetBundleDictionary.ContainsKey(ryAssetRequest.AssetBundleFileName);
            if (isCache)
            {
                AssetBundleSyncLoadFromCache(ryAssetRequest);
            }
            else
            {
                AssetBundleSyncLoadFromFle(ryAssetRequest);
            }
        }

        /// <summary>
        /// This branch hands the object back without adding it to assetDictionary.
        /// </summary>
        void AssetBundleSyncLoadFromCache(RyAssetRequest ryAssetRequest)
        {
            var assetBundle = assetBundleDictionary[ryAssetRequest.AssetBundleFileName];
            var asset = assetBundle.LoadAsset(ryAssetRequest.AssetName);
            if (asset != null)
            {
                ryAssetRequest.ReceiveAsset(asset);
            }
            else
            {
                // Failures here and in the file branch are reported through LogException, and no
                // ReceiveAsset call is made.
                RyDebuger.LogException(new Exception(string.Format("目标资源{0}加载失败!", ryAssetRequest.AssetName)));
            }
        }

        void AssetBundleSyncLoadFromFle(RyAssetRequest ryAssetRequest)
        {
            SetLoadPath(ryAssetRequest.AssetBundleFileName);
            // LoadFromFile blocks until the bundle is read.
            var assetBundle = AssetBundle.LoadFromFile(assetBundlePath);
            if (assetBundle != null)
            {
                var asset = assetBundle.LoadAsset(ryAssetRequest.AssetName);
                CacheAsset(asset, ryAssetRequest);
                CacheAssetBundleOrUnload(assetBundle, ryAssetRequest);
                ryAssetRequest.ReceiveAsset(asset);
            }
            else
            {
                RyDebuger.LogException(new Exception(string.Format("目标路径{0}AssetBundle为空！", assetBundlePath)));
            }
        }
        #endregion
        /// <summary>
        /// The first write wins: when AssetName is already present, the new object is ignored and
        /// the earlier one stays cached.
        /// </summary>
        void CacheAsset(UnityEngine.Object asset, RyAssetRequest ryAssetRequest)
        {
            if (!assetDictionary.ContainsKey(ryAssetRequest.AssetName))
            {
                assetDictionary.Add(ryAssetRequest.AssetName, asset);
            }
        }

        /// <summary>
        /// When IsAllUnload is true the bundle is unloaded at once with false, which keeps loaded
        /// objects usable; otherwise the bundle is stored, and Dictionary.Add throws if that file
        /// name is already stored.
        /// </summary>
        void CacheAssetBundleOrUnload(AssetBundle assetBundle, RyAssetRequest ryAssetRequest)
        {
            if (ryAssetRequest.IsAllUnload)
            {
                assetBundle.Unload(false);
            }
            else
            {
                assetBundleDictionary.Add(ryAssetRequest.AssetBundleFileName, assetBundle);
            }
        }

        /// <summary>
        /// 联网下载
        /// </summary>
        public void DownloadTexture(string url, Action<Texture2D> action)
        {
            // The texture is fetched by a coroutine; action runs only when the download has no
            // error and yields a texture, and nothing is called on failure.
            RyAbsFrame.RyMonoAssist.StartCoroutine(WwwDownloadTexture(url, action));
        }

        IEnumerator WwwDownloadTexture(string url, Action<Texture2D> action)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error == null && www.texture != null)
            {
                if (action != null) action(www.texture);
            }
        }

        /// <summary>
        /// 本地Texture
        /// </summary>
        public Texture2D LoadTexture2D(string p, int width, int heigh)
        {
            // The whole file is read into memory; width and heigh only size the initial texture,
            // because LoadImage resizes it to the decoded image.
            FileStream fileStream = new FileStream(p, FileMode.Open, FileAccess.Read);
            fileStream.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, (int)fileStream.Length);
            fileStream.Close();
            fileStream.Dispose();
            Texture2D texture2D = new Texture2D(width, heigh);
            texture2D.LoadImage(bytes);
            return texture2D;
        }
        #region 资源包请求加载部分

        /// <summary>
        /// When a file named AssetBundle is in the sandbox list, its manifest's per-bundle hashes
        /// are recorded before the catalogue download; either way the same coroutine follows.
        /// </summary>
        public void RequestUpdateAssetBundle(RequestUpdateAssetBundleInfo info)
        {
            var versionCode = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.VersionId;

            if (sandboxAssetBundleList != null && sandboxAssetBundleList.Count > 0 && sandboxAssetBundleList.Contains("AssetBundle"))
            {
                //说明以前已经有读取记录
                AssetBundle ab = AssetBundle.LoadFromFile(RyUnityPath.SandboxAssetBundlePath + "/AssetBundle");
                AssetBundleManifest manifest = ab.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
                var allBundles = manifest.GetAllAssetBundles();
                foreach (var item in allBundles)
                {
                    CurrentAssetBundleHashDic.Add(item, manifest.GetAssetBundleHash(item));
                }

                // Unload(true) frees the manifest bundle and its loaded manifest once the hashes
                // have been copied out.
                ab.Unload(true);

                RyAbsFrame.StaticStartCoroutine(GetMainAssetBundleCatalog(info));
            }
            else
            {
                RyAbsFrame.StaticStartCoroutine(GetMainAssetBundleCatalog(info));
            }
        }

        protected override void ResetServiceId()
        {
            // Identifies this module to the framework as the Asset module.
            RyModuleId = Rycommon.Frame.RyModuleId.Asset;
        }

        public override void RegisterCareEvent()
        {
            base.RegisterCareEvent();
            // Both events carry a RyAssetRequest, which OnLoad and OnUnload read from the event
            // data.
            this.ExWatchEvent(RyEventCode.Asset_Load, OnLoad);
            this.ExWatchEvent(RyEventCode.Asset_Destroy, OnUnload);
        }

        IEnumerator GetMainAssetBundleCatalog(RequestUpdateAssetBundleInfo requestInfo)
        {
            var versionCode = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.VersionId;
            // For example, with VersionId 3 the files are requested from ServerUrl +
            // AssetBundle/3/Android/, namely AssetBundle and AssetBundleDetail.txt; the platform
            // folder is fixed to Android.
            string path = RyAppDataModel.ServerUrl + "AssetBundle/" + versionCode + "/Android/";
            WWW www = new WWW(path + "AssetBundle");
            WWW www2 = new WWW(path + "AssetBundleDetail.txt");
            // Both downloads start before any wait, so they run in parallel; each yield resumes
            // once that request has finished.
            yield return www;
            yield return www2;
            // A manifest download error ends the update through OnFinish without touching the
            // sandbox.
            if (!www.error.IsNullOrEmpty())
            {
                RyDebuger.Log("寻找AB目录出错，www错误：" + www.error);
                requestInfo.OnFinish();
            }
            else if (www.isDone && www2.isDone)
            {
                List<string> abNeedToBeDownLoad = new List<string>();
                // The detail file maps each bundle name to its MD5, and names whose sandbox file
                // is missing or different are collected for download.
                var dic = McUsing.CreatABDicFromServerTxt(www2.text);
                foreach (var name in dic.Keys)
                {
                    JudgeIfFileMD5(abNeedToBeDownLoad, name, dic[name].Md5);
                }
                if (abNeedToBeDownLoad.Count > 0)
                {
                    // The new manifest is written before any bundle, and only when at least one
                    // bundle needs downloading.
                    WriteToSandBoxAssetBundle("AssetBundle", www.bytes);
                    requestInfo.SetBridgeProgess(abNeedToBeDownLoad, dic);
                    foreach (var ab in abNeedToBeDownLoad)
                    {
                        var assetwww = new WWW(path + ab);
                        // Bundles download one at a time, with progress reported every 0.2 seconds
                        // as the bytes received so far and then once more with the full length.
                        while (!assetwww.isDone)
                        {
                            requestInfo.PushProgess(ab, (int)assetwww.bytesDownloaded);
                            yield return new WaitForSeconds(0.2f);
                        }
                        // A failed bundle stops the loop: OnFinish is called and the remaining
                        // bundles are not fetched.
                        if (!assetwww.error.IsNullOrEmpty())
                        {
                            RyDebuger.Log("下载AB包出错：" + ab + "，www错误：" + assetwww.error);
                            requestInfo.OnFinish();
                            yield break;
                        }
                        requestInfo.PushProgess(ab, assetwww.bytes.Length);
                        WriteToSandBoxAssetBundle(ab, assetwww.bytes);
                    }
                    requestInfo.OnFinish();
                }
                else
                {
                    requestInfo.OnFinish();
                }
            }
            else
            {
                // Reports catalogue progress when either request is not done after its yield.
                requestInfo.OnGetCatalogProgess(www.bytesDownloaded, www.bytes.Length);
                yield return new WaitForSeconds(0.2f);
            }
        }

        void JudgeIfFileMD5(List<string> needtoDownLoad, string name, string md5)
        {
            // A bundle needs downloading when its sandbox file is absent or its MD5 differs from
            // the catalogue value; the comparison is an exact, case-sensitive string match.
            var tempPath = RyUnityPath.SandboxAssetBundlePath + name;
            FileInfo file = new FileInfo(tempPath);
            if (!file.Exists)
            {
                needtoDownLoad.Add(name);
            }
            else
            {
                if (!RyMd5.GetFileMd5(tempPath).Equals(md5))
                {
                    needtoDownLoad.Add(name);
                }
            }
        }

        void WriteToSandBoxAssetBundle(string name, byte[] bytes)
        {
            // Any existing file is deleted first, so each write starts from an empty file.
            FileInfo file = new FileInfo(RyUnityPath.SandboxAssetBundlePath + name);
            if (file.Exists)
            {
                file.Delete();
            }

            var stream = file.Create();
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
            stream.Close();
            stream.Dispose();
        }

        #endregion
    }

}
