/*
 * Caches formula images per mcName in memory, filling them from a local folder under
 * persistentDataPath at init and from the server on request. At init each subfolder of BasePath is
 * read back file by file through coroutines, and its list is cached once every file has loaded.
 * RequestSystemFormula serves cached ids at once and downloads the rest, writing each download to
 * disk as <id>.png so the next init reloads it. A second, memory-only cache holds extra classic
 * images that ReuqestExtraClassicIMG downloads from arbitrary server paths and GetClassicTexture
 * reads. All loading runs as coroutines started through RyAbsFrame, with results reported by
 * callbacks or frame events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rycommon;
using Rycommon.Debug;
using Velmelor;
using Velmelor.Asset;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using UnityEngine;

namespace Implement
{
    public sealed class FormulaImgManager : RyAbsManager
    {
        /// <summary>
        /// ThreadStatic gives each thread its own lazily created instance, so Instance returns the
        /// registered manager only on the thread that called SetToFrame.
        /// </summary>
        [ThreadStatic]
        private static FormulaImgManager _instance;

        /// <summary>
        /// System formula images keyed by mcName, each entry pairing a numeric id with its texture;
        /// filled by initManager from disk, by SaveTextureFromServer after downloads and by
        /// SaveImgInRAMForAdmin.
        /// </summary>
        private readonly Dictionary<string, List<IDAndTexture>> CacheFormulaImgDic =
            new Dictionary<string, List<IDAndTexture>>();

        /// <summary>
        /// Local root with one subfolder per mcName holding files named &lt;id&gt;.png.
        /// </summary>
        private readonly string BasePath = Application.persistentDataPath + "/SystemFormulaIMG/";
        private readonly RyAbsAssetModule        assetModule       = RyAbsFrame.GetRyModule<RyAbsAssetModule>();
        private readonly string                  FormulaIMGRootPath = RyAppDataModel.ServerUrl + "SystemFormulaIMG/";
        /// <summary>
        /// Extra classic images keyed by mcName; kept in memory only and never written under
        /// BasePath.
        /// </summary>
        private Dictionary<string, List<IDAndTexture>> CacheExtraClassicFormulaIMGDic = new Dictionary<string, List<IDAndTexture>>();

        private FormulaImgManager()
        {
        }

        public static FormulaImgManager Instance => _instance ?? (_instance = new FormulaImgManager());

        /// <summary>
        /// Creates and registers the instance only once per frame; a repeated call just logs.
        /// </summary>
        public static void SetToFrame()
        {
            if (RyAbsFrame.IsSetManager<FormulaImgManager>() == false)
            {
                FormulaImgManager instance = Instance;
                instance.Init();
                RyAbsFrame.SetRyManager<FormulaImgManager>(instance);
            }
            else
            {
                RyDebuger.Log(Instance + " is Inited");
            }
        }

        protected override void initManager()
        {
            base.initManager();
            if (Directory.Exists(BasePath) == false)
            {
                Directory.CreateDirectory(BasePath);
            }
            else
            {
                string[] direction = Directory.GetDirectories(BasePath);
                foreach (string b in direction)
                {
                    // Collects every file under the subfolder, nested folders included, and turns
                    // backslashes into slashes so the prefix removal below can match.
                    List<string> allPath =
                        RyFile.GetAllFilePathIncludeSonFloder(b, null).Select(s => s.Replace("\\", "/")).ToList();
                    string mcName = b.Replace(BasePath, string.Empty);
                    if (allPath.Count > 0)
                    {
                        List<Texture2D> teList = new List<Texture2D>();
                        allPath.ForEach(item =>
                        {
                            // The texture name passed here is the path relative to the subfolder,
                            // e.g. "12.png", which IDAndTexture later strips to the id 12.
                            RyAbsFrame.StaticStartCoroutine(TryWWWGetSandBoxTexture(item,
                                item.Replace(BasePath + mcName + "/", string.Empty), (t) => { teList.Add(t); }, () =>
                                {
                                    // Each load calls its add callback before onFinish, so only
                                    // the last load to finish sees the full count and the list is
                                    // cached once; IDAndTexture(t) then needs every file name to
                                    // parse as an integer.
                                    if (teList.Count == allPath.Count)
                                    {
                                        CacheFormulaImgDic.Add(mcName, teList.Select(t => new IDAndTexture(t)).ToList());
                                    }
                                }));
                        });
                    }
                }
            }
        }

        private System.Collections.IEnumerator TryWWWGetSandBoxTexture(string path, string id, Action<Texture2D> action,
            Action onFinish)
        {
            var www = new WWW("file:///" + path);
            yield return www;
            // The 200x100 size is a placeholder; LoadImageIntoTexture replaces it with the decoded
            // image's size.
            Texture2D texture = new Texture2D(200, 100, TextureFormat.RGBA32, false);
            www.LoadImageIntoTexture(texture);
            texture.name = id;
            // action runs before onFinish, and initManager's count check depends on that order.
            action(texture);
            onFinish();
        }

        protected override void RegisterCareEvent()
        {
        }


        public Texture GetClassicTexture(string mcName, int id)
        {
            if (CacheExtraClassicFormulaIMGDic.ContainsKey(mcName))
            {
                IDAndTexture info = CacheExtraClassicFormulaIMGDic[mcName].FirstOrDefault(item => item.Id == id);
                return info == null ? null : info.texture;
            }
            return null;
        }


        /// <summary>
        /// Downloads the requested extra classic images not yet cached for info.McName and calls
        /// info.OnFinish once, after the last download finishes, whether it failed or not.
        /// </summary>
        public void ReuqestExtraClassicIMG(Request_ExtraClassFormulaIDAndTexture info)
        {
            List<ExtraClassFormulaIDAndTexture> down = new List<ExtraClassFormulaIDAndTexture>();
            if (CacheExtraClassicFormulaIMGDic.ContainsKey(info.McName))
            {
                // Cached ids must be unique within the list, since ToDictionary throws on a
                // repeated key.
                var tempDic = CacheExtraClassicFormulaIMGDic[info.McName].ToDictionary(i => i.Id, i => i.texture);
                info.RequestList.ForEach(request =>
                {
                    if (!tempDic.ContainsKey(request.IdandTexture.Id))
                    {
                        down.Add(request);
                    }
                });
                if (down.Count > 0)
                {
                    // Counts finished downloads; the judge closure compares the count with
                    // down.Count so only the last finisher fires OnFinish, e.g. with 3 missing ids
                    // the third completion makes current 3.
                    int current = 0;
                    down.ForEach(dn =>
                    {
                        RyAbsFrame.StaticStartCoroutine(DownLoadExtraClassicLevelTexture(info.McName, dn, () => { current++; }, () => { return current == down.Count; }, info.OnFinish));
                    });
                }
                else
                {
                    info.OnFinish();
                }
            }
            else
            {
                // An empty request finishes at once and creates no cache entry.
                if (info.RequestList.Count == 0)
                {
                    info.OnFinish();
                    return;
                }
                // The entry must exist before any download completes, because
                // DownLoadExtraClassicLevelTexture appends through the indexer, which throws for a
                // missing key.
                CacheExtraClassicFormulaIMGDic.Add(info.McName, new List<IDAndTexture>());
                int current = 0;
                info.RequestList.ForEach(dn =>
                {
                    RyAbsFrame.StaticStartCoroutine(DownLoadExtraClassicLevelTexture(info.McName, dn, () => { current++; }, () => { return current == info.RequestList.Count; }, info.OnFinish));
                });
            }
         
        }

        private System.Collections.IEnumerator DownLoadExtraClassicLevelTexture(string mcName, ExtraClassFormulaIDAndTexture info, Action onSingleFinish, Func<bool> judge, Action onAllFinish)
        {
            WWW www = new WWW(RyAppDataModel.ServerUrl + info.Path);
            yield return www;
            // On failure nothing is cached, but the download still counts toward completion below.
            if (www.isDone && www.error.IsNullOrEmpty())
            {
                // Fills the request's own IDAndTexture instance, so the caller's request object
                // sees the texture too.
                info.IdandTexture.texture = www.texture;
                CacheExtraClassicFormulaIMGDic[mcName].Add(info.IdandTexture);
            }
            onSingleFinish();
            if (judge())
            {
                onAllFinish();
            }
        }

        /// <summary>
        /// 储存模式下后台编辑公式之后，将新的图片存储。
        /// </summary>
        public void SaveImgInRAMForAdmin(Texture2D t, int id, string mcName)
        {
            // Works in memory only. A new entry takes its Id from t.name through IDAndTexture(t),
            // not from the id argument, so t.name must parse as an integer; an existing entry
            // keeps its Id and only has its texture swapped.
            if (CacheFormulaImgDic.ContainsKey(mcName))
            {
                List<IDAndTexture> classicFormulas = CacheFormulaImgDic[mcName];
                int index = classicFormulas.FindIndex(it => it.Id == id);
                if (index == -1)
                {
                    classicFormulas.Add(new IDAndTexture(t));
                }
                else
                {
                    classicFormulas[index].texture = t;
                }
            }
            else
            {
                CacheFormulaImgDic.Add(mcName, new List<IDAndTexture>() {new IDAndTexture(t)});
            }
        }

        public Texture2D GetSingleTexture(string mcName, int id)
        {
            if (CacheFormulaImgDic.ContainsKey(mcName))
            {
                var info = CacheFormulaImgDic[mcName].Find(f => f.Id == id);
                return info == null ? null : info.texture;
            }
            else return null;
        }

        /// <summary>
        /// An empty mcName returns with no callback and no event.
        /// </summary>
        public void RequestSystemFormula(Request_SystemFormulaImgInfo info)
        {
            if (info.McName.IsNullOrEmpty())
                return;
            if (CacheFormulaImgDic.ContainsKey(info.McName))
            {
                List<int> toClientIds = new List<int>();
                List<int> cacheIds = new List<int>();
                // Splits the requested ids by whether the cache holds them: held ids go to
                // cacheIds and the rest to toClientIds.
                McUsing.TwoPieceCut(info.FormulaID_List,
                    id => CacheFormulaImgDic[info.McName].Any(ia => ia.Id == id),
                    ref cacheIds, ref toClientIds);
                var tempList = new List<IDAndTexture>();
                tempList.AddRange(cacheIds.Select(item => CacheFormulaImgDic[info.McName].Find(s => s.Id == item)));
                // Each cached image is announced through Data_GetSystemFormulaImgSuccess before
                // any download starts.
                tempList.ForEach(temp =>
                    this.ExIssueEvent(EventCode.Data_GetSystemFormulaImgSuccess, temp));
                if (toClientIds.Count == 0)
                {
                    // RequestAction is invoked only here, when every requested id was cached;
                    // downloaded images are reported only through the per-image event.
                    info.RequestAction?.Invoke(tempList);
                }
                else
                {
                    toClientIds.ForEach(item =>
                        RyAbsFrame.StaticStartCoroutine(WWWDownLoadTexture(info.McName, item,
                            (t) =>
                            {
                                // A failed download arrives as null and is still cached as that id
                                // with a null texture, so a later request treats the id as cached.
                                var a = SaveTextureFromServer(t, item, info.McName);
                                tempList.Add(a);
                                this.ExIssueEvent(EventCode.Data_GetSystemFormulaImgSuccess, a);
                            })));
                }
            }
            else
            {
                // Nothing is cached for this mcName, so every id is downloaded;
                // SaveTextureFromServer creates the cache entry with the first result.
                var tempList = new List<IDAndTexture>();
                info.FormulaID_List.ForEach(item =>
                    RyAbsFrame.StaticStartCoroutine(WWWDownLoadTexture(info.McName, item,
                        (t) =>
                        {
                            var a = SaveTextureFromServer(t, item, info.McName);
                            tempList.Add(a);
                            this.ExIssueEvent(EventCode.Data_GetSystemFormulaImgSuccess, a);
                        })));
            }
        }
        /// <summary>
        /// Persists a downloaded texture and stores it in the system cache, replacing any entry
        /// with the same id.
        /// </summary>
        private IDAndTexture SaveTextureFromServer(Texture2D texture, int id, string mcName)
        {
            IDAndTexture idAndT;
            if (Directory.Exists(BasePath + mcName) == false)
            {
                Directory.CreateDirectory(BasePath + mcName);
            }

            if (texture == null)
            {
                idAndT = new IDAndTexture(id);
            }
            else
            {
                idAndT = new IDAndTexture(texture);
                var bytes = texture.EncodeToPNG();
                // Example: id 12 under mcName A is written to BasePath/A/12.png, which initManager
                // reads back on the next start as id 12.
                File.WriteAllBytes(BasePath + mcName + "/" + texture.name + ".png", bytes);
            }

            if (CacheFormulaImgDic.ContainsKey(mcName))
            {
                if (CacheFormulaImgDic[mcName].Any(si => si.Id == idAndT.Id))
                {
                    int index = CacheFormulaImgDic[mcName].FindIndex((si) => si.Id == idAndT.Id);
                    CacheFormulaImgDic[mcName][index] = idAndT;
                }
                else
                {
                    CacheFormulaImgDic[mcName].Add(idAndT);
                }
            }
            else
            {
                CacheFormulaImgDic.Add(mcName, new List<IDAndTexture>() {idAndT});
            }
            return idAndT;
        }

        private System.Collections.IEnumerator WWWDownLoadTexture(string mcName, int id,
            Action<Texture2D> onGetSingle,
            Action complete = null)
        {
            // Example: mcName A and id 12 give FormulaIMGRootPath + "A/12.png".
            var url = FormulaIMGRootPath + mcName + "/" + id + ".png";
            WWW                       www = new WWW(url);

            yield return www;

            if (www.error == null && www.texture != null)
            {
                var tMp4 = www.texture;
                // Naming the texture by its id lets IDAndTexture(tex) parse the id and
                // SaveTextureFromServer name the file.
                tMp4.name = id.ToString();
                onGetSingle?.Invoke(tMp4);
            }
            else
            {
                // On failure the callback still runs, with null, so the caller can record the id.
                onGetSingle?.Invoke(null);
            }

            complete?.Invoke();
        }
    }
}

public class Request_SystemFormulaImgInfo
{
    public string McName;
    public List<int> FormulaID_List;
    public Action<List<IDAndTexture>> RequestAction;

    public Request_SystemFormulaImgInfo()
    {
    }

    public Request_SystemFormulaImgInfo(string mcname, List<int> IdList, Action<List<IDAndTexture>> requestAction = null)
    {
        McName = mcname;
        FormulaID_List = IdList;
        RequestAction = requestAction;
    }
}

public class IDAndTexture
{
    public int Id;
    public Texture2D texture;

    public IDAndTexture()
    {
    }

    /// <summary>
    /// Derives Id from tex.name minus ".png" or ".jpg", e.g. "12.png" gives 12; a name that is not
    /// an integer after that makes Convert.ToInt32 throw.
    /// </summary>
    public IDAndTexture(Texture2D tex)
    {
        texture = tex;
        string idText = tex.name.Replace(".png", string.Empty).Replace(".jpg", string.Empty);
        Id = Convert.ToInt32(idText);
    }

    public IDAndTexture(Texture2D tex, int id)
    {
        texture = tex;
        Id = id;
    }

    public IDAndTexture(int id)
    {
        texture = null;
        Id = id;
    }
}

/// <summary>
/// Path is appended to RyAppDataModel.ServerUrl, and IdandTexture starts with a null texture that a
/// successful download fills.
/// </summary>
public class ExtraClassFormulaIDAndTexture
{
    public string Path;
    public IDAndTexture IdandTexture;

    public ExtraClassFormulaIDAndTexture(string path, int id)
    {
        Path = path;
        IdandTexture = new IDAndTexture(id);
    }
}

/// <summary>
/// A batch of extra classic images for one mcName; OnFinish runs once after all are handled, or at
/// once when nothing needs downloading.
/// </summary>
public class Request_ExtraClassFormulaIDAndTexture
{
    public string McName;
    public List<ExtraClassFormulaIDAndTexture> RequestList;
    public Action OnFinish;

    public Request_ExtraClassFormulaIDAndTexture(string mcName, List<ExtraClassFormulaIDAndTexture> list, Action onFinish)
    {
        McName = mcName;
        RequestList = list;
        OnFinish = onFinish;
    }
}
