/*
 * Keeps a cache of 100×100 user head textures that is backed by image files in a CustomHead folder
 * under persistent data, each file named by its user id. initManager loads every file it finds
 * into ctHeadDc. GetSelfHead downloads the local user's head from a URL and asks the server to
 * update it when it differs. GetHeads splits a request list into cached heads and heads to fetch,
 * fetches the latter in one protocol call, writes them to disk, and hands the merged list to the
 * caller. The cache is keyed by the id parsed back out of each file name, so file naming and cache
 * keys must stay in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Asset;
using Velmelor.Extend;
using Velmelor.Frame;
using UnityEngine;
using Velmelor.Net;
using static Com.Dorvilio.Model.McProtobufMessage;
using Share_mc.Protocol;
using System.Collections;
using Rycommon.Utility;
using Newtonsoft.Json;

namespace Velmelor.Manager
{
    public class RyCustomHeadManager : RyAbsManager
    {
        /// <summary>
        /// With ThreadStatic, each thread that reads Instance creates and keeps its own manager, so
        /// the cache and pending-request fields are not shared between threads.
        /// </summary>
        [ThreadStatic]
        private static RyCustomHeadManager m_Instance;

        private class HeadInfo
        {
            public int UserId { get; private set; }
            public string PngMd5;
            public string Path { get; private set; }
            public Texture2D CustomHead;

            /// <summary>
            /// The user id comes from the file name, for example ".../CustomHead/42.png" gives
            /// "42.png", then "42", then 42. Convert.ToInt32 throws on a non-numeric name. The MD5
            /// is read from the file on disk, so the file must already exist when this runs.
            /// </summary>
            public HeadInfo(string imagePath,Texture2D tx2)
            {
                Path = imagePath;
                string temp = imagePath.Split('/').Last();
                string value = temp.Split('.').First();
                UserId = Convert.ToInt32(value);
                PngMd5 = RyMd5.GetFileMd5(imagePath);
                CustomHead = tx2;
            }
        }
        public class Response_CustomHeadInfo
        {
            public int UserId;
            public Texture2D CustomHead;
            public Response_CustomHeadInfo(int id,Texture2D tx2)
            {
                UserId = id;
                CustomHead = tx2;
            }
        }
        public class Request_CustomHeadInfo
        {
            public int UserId;
            public string PngMd5;
            public Request_CustomHeadInfo(int id,string md5)
            {
                UserId = id;
                PngMd5 = md5;
            }
        }

        private readonly int headWidth;
        private readonly int headHeigh;

        private readonly RyAbsAssetModule assetModule = RyAbsFrame.GetRyModule<RyAbsAssetModule>();

        private readonly string customHeadPath = string.Concat(Application.persistentDataPath, "/CustomHead/");

        /// <summary>
        /// The cache is keyed by user id and filled at init. An entry is replaced whenever a new
        /// head file is written. Its PngMd5 is what CreateHeadRequestListInt compares against
        /// callers' hashes.
        /// </summary>
        private readonly Dictionary<int, HeadInfo> ctHeadDc = new Dictionary<int, HeadInfo>();

        /// <summary>
        /// Scratch file for the downloaded self head. It is deleted before each download so that a
        /// failed download cannot leave an old hash behind.
        /// </summary>
        private readonly string TempHeadPath = string.Concat(Application.persistentDataPath, "/CustomHead/self_temp_head.jpg");

        private RyCustomHeadManager()
        {
            headWidth = 100;
            headHeigh = 100;
        }

        public static RyCustomHeadManager Instance
        {
            get { return m_Instance ?? (m_Instance = new RyCustomHeadManager()); }
        }

        protected override void initManager()
        {
            base.initManager();
            

            if (!Directory.Exists(customHeadPath))
            {
                Directory.CreateDirectory(customHeadPath);
            }
            // The second argument names the scratch file, which is not a user head and has no
            // numeric name for HeadInfo to parse.
            List<string> imageFiles = RyFile.GetAllFilePathIncludeSonFloder(customHeadPath, "self_temp_head");
            RyDebuger.LogWarning("自定义头像数量：" + imageFiles.Count);
            for (int i = 0; i < imageFiles.Count; i++)
            {
                string file = imageFiles[i];
                RyDebuger.LogWarning(string.Format("自定义头像{0}：路径为_{1}", i,file));
                Texture2D tx2 = assetModule.LoadTexture2D(file, headWidth, headHeigh);
                HeadInfo headInfo = new HeadInfo(file,tx2);
                // Dictionary.Add throws if two files map to the same id, for example 42.png and
                // 42.jpg both present.
                ctHeadDc.Add(headInfo.UserId, headInfo);
            }
        }

        //取本人头像
        public void GetSelfHead(string url,string thirdToken,int id,string headMd5)
        {
            RyAbsFrame.RyMonoAssist.StartCoroutine(WwwGetSelfHead(url, thirdToken, id, headMd5));
        }
        /// <summary>
        /// After the download it hashes the re-encoded image and sends CustomHead_Update only when
        /// needed. On a successful reply it stores the server's bytes as the user's head, raises
        /// Data_SelfHeadComplete with the texture and refreshes the cache.
        /// </summary>
        private IEnumerator WwwGetSelfHead(string url,string thirdToken,int id,string serverMd5)
        {
            if (File.Exists(TempHeadPath))
            {
                File.Delete(TempHeadPath);
            }
            WWW www = new WWW(url);
            RyDebuger.LogError("头像URL地址：" + url);
            var selfPngHead = Application.persistentDataPath + "/CustomHead/" + id + ".png";

            yield return www;
            if (www.error == null && www.texture != null)
            {

                // The texture is re-encoded as JPG before hashing, so thirdMd5 is the hash of this
                // encoding, not of the bytes the URL returned.
                byte[] a = www.texture.EncodeToJPG();
                File.WriteAllBytes(TempHeadPath, a);
            }
            else
            {
                // Throwing here ends the coroutine, so no update is sent and no completion event
                // is raised.
                throw new Exception("获取第三方头像失败！");
            }
            string thirdMd5 = RyMd5.GetFileMd5(TempHeadPath);
            RyDebuger.LogError("头像第三方md5为：" + thirdMd5);
            RyDebuger.LogError("头像服务器Md5为：" + serverMd5);
            // An update is sent when the id is not cached, or when the server's hash differs from
            // the downloaded one. The cached hash itself is not consulted. When neither holds,
            // nothing is raised.
            if (!ctHeadDc.ContainsKey(id) ||
                ctHeadDc.ContainsKey(id) && serverMd5 != thirdMd5)
            {
                DtoC_UpdateHead req = DtoFactory.CreateDtoC_UpdateHead(url, thirdMd5, thirdToken);
                RyDebuger.LogError("请求更新头像");
                RyAbsProtocol.Init(McLogicCode.CustomHead_Update, req).Reset(true).SendProtocol(protocol =>
                {
                    if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                    {

                        // The file written is the server's response body, not the third-party
                        // download. The cache entry and its hash therefore reflect what the server
                        // holds.
                        File.WriteAllBytes(selfPngHead, protocol.RespComplex.binaryMessage);
                        Texture2D tx2 = assetModule.LoadTexture2D(selfPngHead, headWidth, headHeigh);
                        HeadInfo headInfo = new HeadInfo(selfPngHead, tx2);
                        this.ExIssueEvent(EventCode.Data_SelfHeadComplete,tx2);
                        if (ctHeadDc.ContainsKey(id))
                        {
                            ctHeadDc[id] = headInfo;
                        }
                        else
                        {
                            ctHeadDc.Add(id, headInfo);
                        }

                    }
                });

            }
        }

        /// <summary>
        /// These fields are shared by GetHeads, CreateHeadRequestListInt and Hebing. A later
        /// GetHeads call overwrites them while an earlier server reply may still be pending.
        /// </summary>
        private System.Action<List<Response_CustomHeadInfo>> requestAction;
        private List<int> toServerList;
        private List<int> localList;
        public void GetHeads(List<Request_CustomHeadInfo> requestList, System.Action<List<Response_CustomHeadInfo>> action)
        {
            requestAction = action;
            toServerList = CreateHeadRequestListInt(requestList);
            // The local list is captured here, and it and the action are restored inside the
            // callback. An overlapping GetHeads call therefore cannot make this reply merge
            // another call's local ids or reach another caller.
            List<int> locals = localList;
            GetButong(toServerList, heads =>
            {
                localList = locals;
                requestAction = action;
                Hebing(heads);
            });
        }

        /// <summary>
        /// Cached heads come first in the result, followed by fetched ones. serverHeads is null
        /// when nothing needed fetching.
        /// </summary>
        private void Hebing(List<Response_CustomHeadInfo> serverHeads)
        {
            List<Response_CustomHeadInfo> respLocal = new List<Response_CustomHeadInfo>();
            List<Response_CustomHeadInfo> resp = new List<Response_CustomHeadInfo>();
            foreach (var id in localList)
            {
                // Every id in localList passed the cache check when the list was built, so this
                // lookup finds an entry.
                Response_CustomHeadInfo reponseLocal = new Response_CustomHeadInfo(id, ctHeadDc[id].CustomHead);
                respLocal.Add(reponseLocal);
            }
            resp.AddRange(respLocal);
            if (serverHeads != null)
            {
                resp.AddRange(serverHeads);
            }

            if (requestAction != null)
            {
                requestAction(resp);
            }
            
        }
        /// <summary>
        /// Sends all ids in one CustomHead_GetAllHeadBinarys request. The reply holds every image
        /// concatenated in HeadInfosBytes, with per-user lengths in HeadLengInfos in the same
        /// order. Each slice is saved as {id}.png, loaded and cached before the list is passed to
        /// action.
        /// </summary>
        private void GetButong(List<int> tosList,System.Action<List<Response_CustomHeadInfo>> action)
        {
            if (tosList.Count > 0)
            {
                DtoC_HeadInfoList tos = new DtoC_HeadInfoList();
                tos.UserIdList.AddRange(tosList);
                RyAbsProtocol.Init(McLogicCode.CustomHead_GetAllHeadBinarys, tos).Reset(true).SendProtocol(protocol =>
                {
                    Dto_HeadRespInfo resp = protocol.GetMessage<Dto_HeadRespInfo>();
                    List<Response_CustomHeadInfo> changeNewHead = new List<Response_CustomHeadInfo>();
                    byte[] blist = resp.HeadInfosBytes;
                    List<DtoC_HeadLengInfo> headInfos = resp.HeadLengInfos;
                    // Running offset into the concatenated bytes. With lengths 300 and 500, the
                    // first head is bytes 0–299 and the second is bytes 300–799, after which the
                    // offset reaches 800.
                    int lengTemp = 0;
                    for (int i = 0; i < headInfos.Count; i++)
                    {
                        DtoC_HeadLengInfo headInfo = headInfos[i];
                        int userid = headInfo.UserId;
                        int count = headInfo.Length;
                        // A missing buffer or a length that is negative or runs past the remaining
                        // bytes stops the loop. Heads already sliced are still cached and passed
                        // on.
                        if (blist == null || count < 0 || count > blist.Length - lengTemp)
                        {
                            RyDebuger.LogError(string.Format("头像数据长度无效：用户{0}，长度{1}", userid, count));
                            break;
                        }
                        byte[] temp = new byte[count];
                        Array.Copy(blist, lengTemp, temp, 0, count);
                        lengTemp += count;
                        var selfPngHead = Application.persistentDataPath + "/CustomHead/" + userid + ".png";
                        File.WriteAllBytes(selfPngHead, temp);
                        Texture2D tx2 = assetModule.LoadTexture2D(selfPngHead, headWidth, headHeigh);
                        HeadInfo hinfo = new HeadInfo(selfPngHead, tx2);
                        if (ctHeadDc.ContainsKey(hinfo.UserId))
                        {
                            ctHeadDc[hinfo.UserId] = hinfo;
                        }
                        else
                        {
                            ctHeadDc.Add(hinfo.UserId, hinfo);
                        }
                        Response_CustomHeadInfo respRes = new Response_CustomHeadInfo(headInfo.UserId,tx2);
                        changeNewHead.Add(respRes);
                    }

                    if (action != null)
                    {
                        action(changeNewHead);
                    }

                });
            }
            else
            {
                if (action != null)
                {
                    // With nothing to fetch, the callback runs at once with null, which Hebing
                    // treats as no server heads.
                    action(null);
                }
                
            }
            
        }


        /// <summary>
        /// A user goes to the server when they are not cached or when the caller's hash differs
        /// from the cached one. Otherwise the cached texture is used. Both fields are reassigned,
        /// and an id listed twice is added twice.
        /// </summary>
        private List<int> CreateHeadRequestListInt(List<Request_CustomHeadInfo> requestList)
        {
            toServerList = new List<int>();
            localList = new List<int>();
            foreach (var req in requestList)
            {
                if (!ctHeadDc.ContainsKey(req.UserId)||
                    (ctHeadDc.ContainsKey(req.UserId) && ctHeadDc[req.UserId].PngMd5 != req.PngMd5))
                {
                    toServerList.Add(req.UserId);
                }
                else
                {
                    localList.Add(req.UserId);
                }
            }
            return toServerList;
        }

        /// <summary>
        /// Registers the singleton with the frame only once. Init runs before SetRyManager, so the
        /// frame receives an initialized manager.
        /// </summary>
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetManager<RyCustomHeadManager>())
            {
                var manager = Instance;
                manager.Init();
                RyAbsFrame.SetRyManager(manager);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }

        protected override void RegisterCareEvent()
        {
            EventModule.ExWatchEvent(RyEventCode.App_ReturnInit, OnReturnInit);
        }

        private void OnReturnInit(RyEventData eventData)
        {
            
        }
    }
}
