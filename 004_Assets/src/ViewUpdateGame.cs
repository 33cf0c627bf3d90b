/*
 * Shows the update screen, which either tells the player a new app version must be downloaded or
 * shows the progress of an asset bundle update. The opener's event data supplies a finish
 * callback, and once the UI elements are fetched, InitCompleted branches on whether the app
 * version is valid. An invalid version sends a server request whose localized notes fill the
 * version panel, and that panel's confirm button opens a download page. A valid version hides that
 * panel and passes both progress callbacks and the finish callback to the asset module, whose byte
 * counts appear in the description label.
 */
using UnityEngine;
using System.Text;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Il8n;
using System.Collections.Generic;
using System.Linq;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Asset;
using Velmelor.Net;
using Share_mc.Protocol;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Data;
using Implement.View;

/// <summary>
/// 检查游戏更新界面
/// </summary>
public class ViewUpdateGame : RyViewBase
{
    /// <summary>
    /// Thread-static, so each thread that reads Instance creates and keeps its own view object; the
    /// private constructor makes Instance the only way to get one.
    /// </summary>
    [System.ThreadStaticAttribute]
    private static ViewUpdateGame _instance;

    /// <summary>
    /// Bytes per megabyte, used to turn progress byte counts into megabytes; 3145728 bytes shows as
    /// 3.00.
    /// </summary>
    private const float ByteToM = (1024f * 1024f);
    private UILabel label_desc;
    private UILabel label_version_tip;
    private UILabel label_new_version_title;
    private UIWidget widget_update_assetbundle;
    private UIWidget widget_version_content;
    private UISprite sprite_animation_loading;
    private RyUEButton button_ensure_version;
    /// <summary>
    /// Comes from whoever opens the view and is handed to the asset module along with the progress
    /// callbacks.
    /// </summary>
    private System.Action OnFinish;
    /// <summary>
    /// Maps a language version name to its release notes text; it is filled from the server reply
    /// before any lookup.
    /// </summary>
    private Dictionary<string, string> Il8nContentDic = new Dictionary<string, string>();

    private ViewUpdateGame()
       : base("view_update_game", false, RyViewType.Normal, ImplViewId.ViewUpdateGame, ViewHasFixedType.NotHave, false, false, false, null)
    {
    }
    public static ViewUpdateGame Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ViewUpdateGame();
            }

            return _instance;
        }
    }
    protected override void InitData()
    {
        RyEventData eventData = Data as RyEventData;
        // Data must be a RyEventData or this line throws; an inner value that is not an Action
        // leaves OnFinish null.
        OnFinish = eventData.Data as System.Action;
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        label_desc = GetElement<UILabel>("label_desc");
        label_new_version_title = GetElement<UILabel>("label_new_version_title");
        label_version_tip = GetElement<UILabel>("label_version_tip");
        button_ensure_version = GetElement<RyUEButton>("button_ensure_version");
        sprite_animation_loading = GetElement<UISprite>("sprite_animation_loading");
        widget_version_content = GetElement<UIWidget>("widget_version_content");
        widget_update_assetbundle=GetElement<UIWidget>("widget_update_assetbundle");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        // Only the new-version panel's confirm button gets a handler.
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
    }

    protected override void DrawDynamicView()
    {
    }

    protected override void InitCompleted()
    {
        // The version check comes first, and only a valid app version goes on to the asset bundle
        // update.
        if (!RyAppDataModel.IsVersionValid)
        {
            //-》版本校验
            RyAbsProtocol.Init(McLogicCode.Login_NewVersionContent, null)
                .SendProtocol((protocol) =>
                {
                    // Only a success code is handled; Default(null) means any other code changes
                    // nothing on screen.
                    protocol.ErrorCode.Swith(protocol)
                        .Case(RyErrorCode.Common_Success, s =>
                        {
                            var dto = s.GetMessage<DtoIl8nDatNodeList>();
                            var version = s.GetString("new_version");
                            // Shows the version panel and hides the asset update panel before the
                            // notes are drawn.
                            SetNewVersionWidget(true); 
                            sprite_animation_loading.gameObject.SetActive(false);
                            DrawVersionContent(dto, version);
                            RyDebuger.LogError(string.Format("请下载系你没有玩过的船新版本【{0}】", version));
                        })
                        .Default(null);
                })
                ;
        }
        else
        {
            SetNewVersionWidget(false); 
            //资源更新
            var lucidrainRequest = new RequestUpdateAssetBundleInfo(OnGetCatalogProgess, OnGetAssetsBundleProgess, OnFinish);
            RyAbsFrame.GetRyModule<RyAbsAssetModule>()
                    .RequestUpdateAssetBundle(lucidrainRequest);
        }
    }

    string GetVersionContent(string il8nVersion)
    {
        // A missing key throws instead of showing empty text.
        if (!Il8nContentDic.ContainsKey(il8nVersion))
            throw new System.Exception(string.Format("多语言字典中不包含Key：{0}",il8nVersion));

        var content = Il8nContentDic[il8nVersion];
        // Text that begins with the marker names another key, read from the fifth character on,
        // and that key is resolved recursively; for example, the text "$^$ 2" leads to the key
        // "2".
        if (content.StartsWith("$^$", System.StringComparison.Ordinal))
        {
            var newil8nVersion = content.Substring(4, content.Length - 4);
            return GetVersionContent(newil8nVersion);
        }
        return content;
    }

    private void DrawVersionContent(DtoIl8nDatNodeList nodeList, string newVersion)
    {
        widget_version_content.gameObject.SetActive(true);
        label_new_version_title.text = McUsing.GetIl8N("新版本: {0}", newVersion);
        // The current language module version, as a string, selects which notes are shown.
        string  il8nVersion=RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion.ToString();
        // ToDictionary throws if two nodes share an Il8nType, and the dictionary must be built
        // here before GetVersionContent reads it.
        this.Il8nContentDic = nodeList.Il8NNodeList.ToDictionary(
                node => node.Il8nType,
                node => node.Il8nContent);
        label_version_tip.text = GetVersionContent(il8nVersion);
    }

    /// <summary>
    /// 获取目录进度
    /// </summary>
    /// <param name="current"></param>
    /// <param name="max"></param>
    private void OnGetCatalogProgess(int current, int max)
    {
        // Byte counts are divided as floats and shown to two decimals, so 1572864 of 5242880 reads
        // 1.50M/5.00M.
        label_desc.text = string.Format("正在下载目录：{0}M/{1}M", (current / ByteToM).ToString("F2"), (max / ByteToM).ToString("F2"));
    }

    /// <summary>
    /// 获取AssetsBundle进度
    /// </summary>
    /// <param name="current"></param>
    /// <param name="max"></param>
    private void OnGetAssetsBundleProgess(int current, int max)
    {
        // Uses the same megabyte formatting as the catalog progress, under the update wording.
        label_desc.text = string.Format("正在更新：{0}M/{1}M", (current / ByteToM).ToString("F2"), (max / ByteToM).ToString("F2"));
    }

    private void SetNewVersionWidget(bool isNewVersion)
    {
        // The version panel and the asset update panel are always set to opposite visibility.
        widget_version_content.gameObject.SetActive(isNewVersion);
        widget_update_assetbundle.gameObject.SetActive(!isNewVersion);
    }

    private void OpenAppStore()
    {
        // Opens a fixed download link with the platform's default handler.
        Application.OpenURL("https://www.game-downloads.example/games/download/PuzzleCosmo.apk");
    }

    protected void DestroyView()
    {
    }
}
