/*
 * Drives a startup notice screen. Once initialized, it checks connectivity and asks the server for
 * configuration. It then either fetches notices and hands them to NoticeData before moving on to
 * login-mode selection, or, when the version is not valid or no server URL is set, fetches
 * per-language new-version text and shows it with an update button. A swipe carousel shares the
 * view's state: two UITextures swap between the centre and side roles through
 * AlternateUiTextureDic, noticeIndex tracks the shown notice, and the dots in rygrid_point follow
 * it.
 */
using System.Linq;
using DG.Tweening;
using static Com.Dorvilio.Model.McProtobufMessage;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Input;
using Velmelor.Net;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.Data;
using Velmelor.UIExtendFrame.Ngui;
using Share_mc.Protocol;

namespace Implement
{
    public class McViewNotice : RyViewBase
    {
        /// <summary>
        /// Each thread keeps its own copy of this field, so Instance read from another thread
        /// starts at null and builds a separate view.
        /// </summary>
        [ThreadStatic]
        private static McViewNotice m_Instance;

        private UITexture texture_title_eng;
        private UITexture texture_title_chn;

        /// <summary>
        /// Two textures take turns: one sits at CenterPos while the other waits off-screen at
        /// LeftPos or RightPos to slide in.
        /// </summary>
        private UITexture texture_notice;
        private UITexture texture_notice_next;
        
        private RyUEButton button_ensure_notice; 
        private RyUEButton button_close;
        private RyUEButton button_view_details;
        private RyUEButton button_ensure_version;
        
        private Rygrid rygrid_point;
        
        private UIWidget widget_background;
        private UIWidget widget_notice;
        private UIWidget widget_version_content;

        /// <summary>
        /// Both tweens are kept so IsAnimPlaying can reject new swipes until the current slide has
        /// finished.
        /// </summary>
        private Tween GoInAnim;
        private Tween GoOutAnim;
        
        /// <summary>
        /// Set only when OnSwipe is subscribed, so CloseClean unsubscribes only after a matching
        /// subscription.
        /// </summary>
        private bool isMountSwipe;
        
        /// <summary>
        /// LeftPos and RightPos stay zero vectors until InitPos computes them from the widget
        /// widths.
        /// </summary>
        private Vector3 LeftPos;
        private readonly Vector3 CenterPos = new Vector3(0, -43, 0);
        private Vector3 RightPos;

        /// <summary>
        /// Seconds per slide; the outgoing and incoming tweens share it so they finish together.
        /// </summary>
        private const float AnimTime = 0.5f;

        private UILabel label_new_version_title;
        private UILabel label_version_tip;

        /// <summary>
        /// The private constructor forces every caller through Instance.
        /// </summary>
        private McViewNotice() : base("view_notice", false, RyViewType.Top, RyViewId.view_notice, ViewHasFixedType.NotHave, false, false, true)
        {
        }

        public static McViewNotice Instance
        {
            // Created lazily on first access and reused afterwards.
            get { return m_Instance ?? (m_Instance = new McViewNotice()); }
        }

        protected override void InitData()
        {
        }

        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// Elements are looked up by name in the view's prefab, and later methods use these fields
        /// without null checks.
        /// </summary>
        protected override void InitFixdeElement()
        {
            button_ensure_notice = GetElement<RyUEButton>("button_ensure_notice");
            button_view_details = GetElement<RyUEButton>("button_view_details");
            button_close = GetElement<RyUEButton>("button_close");
            button_ensure_version = GetElement<RyUEButton>("button_ensure_version");
            
            texture_title_chn = GetElement<UITexture>("texture_title_chn");
            texture_title_eng = GetElement<UITexture>("texture_title_eng");
            
            texture_notice_next = GetElement<UITexture>("texture_notice_next");
            texture_notice = GetElement<UITexture>("texture_notice"); 
            widget_background = GetElement<UIWidget>("widget_background");
            rygrid_point = GetElement<Rygrid>("rygrid_point");
            widget_notice = GetElement<UIWidget>("widget_notice");
            widget_version_content = GetElement<UIWidget>("widget_version_content");
            label_new_version_title = GetElement<UILabel>("label_new_version_title");
            label_version_tip = GetElement<UILabel>("label_version_tip");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            // Confirming and closing both raise the same event, so either one leaves the notice
            // for login-mode selection.
            button_ensure_notice.OnClicked = () =>
            {
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLoginModeChoose);
            };

            button_close.OnClicked = () =>
            {
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLoginModeChoose);
            };
               
            button_view_details.OnClicked = OnClickViewDetails;
            button_ensure_version.OnClicked = OpenAppStore;
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            SetRyLabelForIl8n("label_health_game_title", "健康游戏忠告");
            SetRyLabelForIl8n("label_health_game_desc", "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。\n适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活。");
            SetRyLabelForIl8n("label_ensure_notice", "确定");
            SetRyLabelForIl8n("label_ensure_version", "更新");
            SetRyLabelForIl8n("label_view_details", "查看详情");
            SetRyLabelForIl8n("label_notice_title", "公告");

            // Any language other than Chinese falls through to the English title texture.
            RyIl8nVersion version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            if (version == RyIl8nVersion.Chinese)
            {
                texture_title_chn.gameObject.SetActive(true);
                texture_title_eng.gameObject.SetActive(false);
            }
            else
            {
                texture_title_chn.gameObject.SetActive(false);
                texture_title_eng.gameObject.SetActive(true);
            }
        }

        protected override void DrawDynamicView()
        {
        }
        
        protected override void CloseClean()
        {
            // Without this guard, closing a view that never built the carousel would try to remove
            // a handler it never added.
            if (isMountSwipe)
            {            
                RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Swipe -= OnSwipe;
            }
        }

        protected override void InitCompleted()
        {
            // Both the device reachability check and the app's own network-error flag show the
            // same dialog, whose confirm action quits the application. The early return keeps any
            // request from being sent.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                RyUnityExtend.CreateDialogView(this, "网络无法连接，请检查网络设置。", "通讯错误", null, Application.Quit, true, false, false);
                return;
            }

            if (RyAppDataModel.IsNetError)
            {
                RyUnityExtend.CreateDialogView(this, "网络无法连接，请检查网络设置。", "通讯错误", null, Application.Quit, true, false, false);
                return;
            }
            
            // Requests server configuration for the current port; only a success code moves on to
            // the notice or version step, and other codes end in Default.
            RyAbsProtocol.Init(McLogicCode.Login_ConfigByServer, null)
                .SetIsCloseOpsat(false)
                .AppendData("port", RyAppDataModel.ServerPort)
                .SendProtocol( (pro) =>
                 {
                     pro.ErrorCode.Swith(pro)
                         .Case(RyErrorCode.Common_Success.Value, (absProtocol) =>
                         {
                             bool? isOpenThridAccount = pro.GetBool("isOpenThridAccount");
                             int? loopUpdateGap = pro.GetInt("loopUpdateGap");
                             // A missing interval falls back to 20, which the log line reports in
                             // seconds.
                             RyAppDataModel.LoopUpdateGap = loopUpdateGap ?? 20;
                             RyDebuger.LogError($"成功获取循环更新时间间隔：{RyAppDataModel.LoopUpdateGap}秒");
                             // Requires the response to carry isOpenThridAccount: .Value on a null
                             // bool? throws InvalidOperationException, which stops
                             // CheckVersionAndGetNotice from running.
                             RyAppDataModel.IsOpenThridAccount = isOpenThridAccount.Value;
                             CheckVersionAndGetNotice();
                         })
                         .Default();
                 });
        }

        private void CheckVersionAndGetNotice()
        {
            // A valid version with a known server URL goes on to notices; otherwise the user is
            // shown the new-version content instead.
            if (RyAppDataModel.IsVersionValid && !string.IsNullOrEmpty(RyAppDataModel.ServerUrl))
            {
                RyAbsProtocol.Init(McLogicCode.Login_Notice, null)
                    .SetIsCloseOpsat(false)
                    .SendProtocol(protocol =>
                    {
                        if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                        {
                            // The list is stored before Show so Show can persist it; a failed
                            // request leaves noticeList untouched and nothing happens.
                            noticeList = protocol.GetMessage<List<DtoNotice>>();
                            Show();
                        }
                    });    
            }
            else
            {
                // The update screen stays up: nothing here raises the login-mode event, and the
                // only action wired to button_ensure_version is opening the download page.
                RyAbsProtocol.Init(McLogicCode.Login_NewVersionContent, null)
                    .SendProtocol(protocol =>
                    {
                        protocol.ErrorCode.Swith(protocol)
                            .Case(RyErrorCode.Common_Success.Value, (s) =>
                            {
                                DtoIl8nDatNodeList nodeList = s.GetMessage<DtoIl8nDatNodeList>();
                                string newVersion = s.GetString("new_version");
                                widget_background.gameObject.SetActive(true);
                                DrawVersionContent(nodeList,newVersion);
                                button_ensure_version.gameObject.SetActive(true);
                            })
                            .Default();
                    });
            }
        }

        /// <summary>
        /// Maps a language name to its version text and is rebuilt each time DrawVersionContent
        /// runs.
        /// </summary>
        private Dictionary<string,string> Il8nContentDic = new Dictionary<string, string>();
        
        private void DrawVersionContent(DtoIl8nDatNodeList nodeList,string newVersion)
        {
            widget_version_content.gameObject.SetActive(true);
            label_new_version_title.text = McUsing.GetIl8N("新版本: {0}", newVersion);
            string currentVersion = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion.ToString();
            // ToDictionary throws ArgumentException if two nodes share an Il8nType.
            Il8nContentDic = nodeList.Il8NNodeList.ToDictionary(node => node.Il8nType, node => node.Il8nContent);
            label_version_tip.text = GetVersionContent(currentVersion);
        }

        /// <summary>
        /// Resolves the text for a language by following references: content starting with "$^$"
        /// names another key after its first four characters. For example, "$^$:Chinese" becomes
        /// "Chinese", which is looked up again until plain content is reached. A key that is not
        /// present throws.
        /// </summary>
        private string GetVersionContent(string il8nVersion)
        {
            if (!Il8nContentDic.ContainsKey(il8nVersion))
            {
                throw new Exception(string.Format("多语言字典中不包含Key：{0}", il8nVersion));
            }
            
            string content = Il8nContentDic[il8nVersion];

            if (content.StartsWith("$^$"))
            {
                string refVersion = content.Substring(4, content.Length - 4);
                return GetVersionContent(refVersion);
            }

            return content;
        }
        
        /// <summary>
        /// Built from ServerUrl when the single instance is constructed, so a later change to
        /// ServerUrl is not reflected here.
        /// </summary>
        private readonly string NoticeAssetRootPath = RyAppDataModel.ServerUrl + "Notice/";
        private readonly List<Texture> noticeTextureList = new List<Texture>();

        private List<DtoNotice> noticeList;
        private int noticeIndex;
        /// <summary>
        /// Holds one slot per notice, filled by index as downloads finish.
        /// </summary>
        private Texture[] TextureArray;
        private Dictionary<string, string> NoticeContentDic;
        /// <summary>
        /// The true key holds the texture currently centred and the false key the texture waiting
        /// at a side.
        /// </summary>
        private Dictionary<bool, UITexture> AlternateUiTextureDic = new Dictionary<bool, UITexture>();
        
        /// <summary>
        /// A null list closes HTTP and moves straight to login-mode selection. Otherwise it sizes
        /// TextureArray to the notice count and starts one download coroutine per notice, each with
        /// Show as its completion callback.
        /// </summary>
        private void GetNoticeAsset()
        {
            if (noticeList == null)
            {
                RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLoginModeChoose);
                return;
            }
            
            TextureArray = new Texture[noticeList.Count];
            
            for (int i = 0; i < noticeList.Count; i++)
            {
                string url = NoticeAssetRootPath + noticeList[i].TextureName;
                RyAbsFrame.StaticStartCoroutine(GetTexture(url, Show));
            }
        }
        
        private void Show()
        {
            // HTTP is closed first on both paths, so no pending requests outlive the notice step.
            RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();

            if (noticeList == null)
            {
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLoginModeChoose);
                return;
            }
            
            // Login-mode selection is raised only from the save callback, after NoticeData has
            // stored the list.
            RyAbsFrame.GetRyData<NoticeData>().SaveNoticeBeforeLogin(noticeList,delegate
            {
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLoginModeChoose);
            });
        }

        private void Update()
        {
            // Two or more textures get the full carousel: dots, the first two images, the side
            // texture parked at RightPos, role assignment and swipe subscription. A single texture
            // hides the second one and skips swiping.
            if (noticeTextureList.Count > 1)
            {
                SetRyGrid();
                texture_notice.mainTexture = noticeTextureList[0];
                texture_notice_next.mainTexture = noticeTextureList[1];
                texture_notice_next.transform.localPosition = RightPos;
                AlternateUiTextureDic[true] = texture_notice;
                AlternateUiTextureDic[false] = texture_notice_next;
                RyAbsFrame.GetRyModule<RyAbsInputModule>().On_Swipe += OnSwipe;
                isMountSwipe = true;
                CheckNeedViewDetails();
            }
            else if (noticeTextureList.Count == 1)
            {
                texture_notice.mainTexture = noticeTextureList[0];
                texture_notice_next.gameObject.SetActive(false);
                string content = NoticeContentDic[texture_notice.mainTexture.name];
                // The details button appears only when the notice has link text that is neither
                // empty nor the literal "NULL".
                button_view_details.gameObject.SetActive(!content.IsNullOrEmpty() && !content.Equals("NULL"));
            }
        }

        private IEnumerator GetTexture(string url,Action completed)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error == null && www.texture != null)
            {
                Texture2D texture = www.texture;
                // Stripping the root path leaves the bare texture name. For example, root +
                // "a.png" gives "a.png", which matches the notice's TextureName and becomes the
                // key into NoticeContentDic.
                texture.name = url.Replace(NoticeAssetRootPath, string.Empty);
                int index = noticeList.FindIndex(notice => notice.TextureName.Equals(texture.name));
                // A name that matches no notice is dropped; with duplicate names only the first
                // matching slot is ever filled.
                if (index != -1)
                {
                    TextureArray[index] = texture;
                }
            }

            // Every coroutine runs this check after its own download, so only the one that fills
            // the last empty slot calls completed. A failed download leaves its slot null, and
            // completed then never runs.
            if (!TextureArray.Any(texture => texture == null))
            {
                completed();
            }
        }

        private void InitPos()
        {
            // With a background 800 wide and a notice texture 600 wide, the halves are 400 and
            // 300. LeftPos becomes (-700, -43, 0) and RightPos (700, -43, 0), which places a side
            // texture fully outside the panel.
            float halfPanelWidth = widget_background.width / 2f;
            float haftTextureWidth = texture_notice.width / 2f;
            LeftPos = new Vector3(-haftTextureWidth - halfPanelWidth, 0, 0) + CenterPos;
            RightPos = new Vector3(haftTextureWidth + halfPanelWidth, 0, 0) + CenterPos;
        }

        private void OpenAppStore()
        {            
            Application.OpenURL("https://downloads.example/games/download/PuzzleCosmo.apk");
        }

        private void SetRyGrid()
        {
            // Creates one dot per texture, then colours them for the current index.
            rygrid_point.SetTemplate(noticeTextureList, "button_point", "button_point");
            ShowFocusPoint();
        }

        private void OnSwipe(Gesture gesture)
        {
            // Vertical swipes are ignored.
            if (gesture.swipe == EasyTouch.SwipeDirection.Left || gesture.swipe == EasyTouch.SwipeDirection.Right)
            {
                NextTexture(gesture.swipe);
            }
        }

        /// <summary>
        /// A left swipe moves to the next notice and a right swipe to the previous one. Swipes at
        /// either end, or during a slide, do nothing. The details button is hidden while sliding
        /// and set again by CheckNeedViewDetails when the slide completes.
        /// </summary>
        private void NextTexture(EasyTouch.SwipeDirection swipeDirection)
        {
            if (swipeDirection == EasyTouch.SwipeDirection.Left)
            {
                if (noticeIndex == noticeTextureList.Count - 1)
                {
                    return;
                }

                if (IsAnimPlaying == false)
                {
                    button_view_details.gameObject.SetActive(false);
                    MoveToLeft();
                }
            }
            else if (swipeDirection == EasyTouch.SwipeDirection.Right)
            {
                if (noticeIndex == 0)
                {
                    return;
                }

                if (IsAnimPlaying == false)
                {
                    button_view_details.gameObject.SetActive(false);
                    MoveToRight();
                }
            }
        }

        private void CheckNeedViewDetails()
        {
            // Reads the link text of whichever texture is centred now, so it must run after
            // ChangeTextureDic has swapped the roles.
            UITexture centerTexture = AlternateUiTextureDic[true];
            string content = NoticeContentDic[centerTexture.mainTexture.name];
            button_view_details.gameObject.SetActive(!content.IsNullOrEmpty() && !content.Equals("NULL"));
        }
        
        /// <summary>
        /// Loads the next notice into the side texture, parks it at RightPos, and slides the centre
        /// texture out left while the side one slides into the centre. Only the outgoing tween's
        /// completion advances noticeIndex and swaps roles, which works because both tweens last
        /// AnimTime.
        /// </summary>
        private void MoveToLeft()
        {
            UITexture centerTexture = AlternateUiTextureDic[true];
            UITexture rightTexture = AlternateUiTextureDic[false];
            rightTexture.mainTexture = noticeTextureList[noticeIndex + 1];
            rightTexture.transform.localPosition = RightPos;
            GoOutAnim = centerTexture.transform.DOLocalMove(LeftPos, AnimTime).OnComplete(() =>
            {
                noticeIndex++;
                ShowFocusPoint();
                ChangeTextureDic();
                CheckNeedViewDetails();
            }).Play();
            GoInAnim = rightTexture.transform.DOLocalMove(CenterPos, AnimTime).Play();
        }

        /// <summary>
        /// Mirror of MoveToLeft: loads the previous notice at LeftPos and slides the centre texture
        /// out right. On completion it decrements noticeIndex and swaps roles.
        /// </summary>
        private void MoveToRight()
        {
            UITexture centerTexture = AlternateUiTextureDic[true];
            UITexture leftTexture = AlternateUiTextureDic[false];
            leftTexture.mainTexture = noticeTextureList[noticeIndex - 1];
            leftTexture.transform.localPosition = LeftPos;
            GoOutAnim = centerTexture.transform.DOLocalMove(RightPos, AnimTime).OnComplete(() =>
            {
                noticeIndex--;
                ShowFocusPoint();
                ChangeTextureDic();
                CheckNeedViewDetails();
            }).Play();
            GoInAnim = leftTexture.transform.DOLocalMove(CenterPos, AnimTime).Play();
        }

        private void ShowFocusPoint()
        {
            // Child i is highlighted blue when it equals noticeIndex, so the grid's child order
            // must match the texture order.
            int count = rygrid_point.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                UISprite sprite = rygrid_point.transform.GetChild(i).FindChild("sprite_point").GetComponent<UISprite>();
                sprite.color = i == noticeIndex ? Color.blue : Color.white;
            }
        }

        /// <summary>
        /// Swaps the centre and side roles so the texture that just slid in becomes the centre one.
        /// </summary>
        private void ChangeTextureDic()
        {
            UITexture tempTexture = AlternateUiTextureDic[true];
            UITexture texture = AlternateUiTextureDic[false];
            AlternateUiTextureDic[true] = texture;
            AlternateUiTextureDic[false] = tempTexture;
        }

        private bool IsAnimPlaying
        {
            get
            {
                // Before the first slide both tweens are null, which counts as not playing.
                if (GoInAnim == null || GoOutAnim == null)
                {
                    return false;
                }

                return GoInAnim.IsPlaying() || GoOutAnim.IsPlaying();
            }
        }

        private void OnClickViewDetails()
        {
            // The centred notice's content text is used directly as the URL to open.
            string url = NoticeContentDic[AlternateUiTextureDic[true].mainTexture.name];
            Application.OpenURL(url);
        }

        protected override void OnClickWidgetRoot()
        {
        }
    }
}
