/*
 * Wraps the ShareSDK component for screenshot sharing. ScreenShot saves the current frame as a
 * JPG, ExecuteShare opens the platform picker for that image or a given one, and a static result
 * handler answers a successful share by sending Pass_GetFreeMc for mc_skewb_cube. Init must run
 * first to find the share_sdk object and hook the handler. The callbacks passed to ExecuteShare
 * are kept on the shared Insatnce because the static handler can reach them only there.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Log;
using Velmelor.Net;
using Share_mc.Protocol;
using ShareSDK_MiniJSON;
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using cn.sharesdk.unity3d;
using Rycommon;

public class ShareSdkUtil
{
    private ShareSDK ssdk;

    public static readonly ShareSdkUtil Insatnce = new ShareSdkUtil();

    private static ShareSdkUtil _instance;

    private static readonly string sbPath = Application.persistentDataPath + "/ScreenShot/";
    /// <summary>
    /// ScreenShot writes to this fixed file and ExecuteShare falls back to it, so each capture
    /// overwrites the previous one.
    /// </summary>
    private static readonly string dyPath = sbPath + "tempShare.jpg";

    private System.Action OnShareSuccessGetFreeMc;
    private System.Action OnShareSuccess;
    public enum ShareType
    {
        None,
        GetFreeMc,
    }

    public ShareSdkUtil() { }

    public static void Init()
    {
        Insatnce.ssdk = UnityEngine.GameObject.Find("share_sdk").GetComponent<ShareSDK>();
        // Removing before adding keeps a single subscription when Init is called more than once.
        Insatnce.ssdk.shareHandler -= ShareResultHandler;
        Insatnce.ssdk.shareHandler += ShareResultHandler;
    }

    //分享图片仅仅是看的，所以截到这张图片就行了
    public void ExecuteShare(string imgPath = null, System.Action OnShareSuccessGetFreeMc = null, System.Action OnShareSuccess = null)
    {
        // A later call replaces these, so only the most recent share's callbacks can fire.
        this.OnShareSuccessGetFreeMc = OnShareSuccessGetFreeMc;
        this.OnShareSuccess = OnShareSuccess;
        ShareContent content = new ShareContent();
        content.SetImagePath(imgPath.IsNullOrEmpty() ? dyPath : imgPath);
        content.SetShareType(2);

        ShareContent weChatContent = new ShareContent();
        weChatContent.SetText("Puzzle Cosmo：我的魔方时空！");
        weChatContent.SetImagePath(imgPath.IsNullOrEmpty() ? dyPath : imgPath);
        weChatContent.SetShareType(2);
        weChatContent.SetUrl("http://www.puzzlestudio.example/games/PuzzleCosmo.html");

        // The plain content carries only the image; the copy with caption and link is attached as
        // the customization for PlatformType.SinaWeibo.
        content.SetShareContentCustomize(PlatformType.SinaWeibo, weChatContent);

        ssdk.ShowPlatformList(null, content, 100, 100);
    }

    public IEnumerator ScreenShot(System.Action action)
    {
        int width = Screen.width;
        int height = Screen.height;

        RyDebuger.LogError(string.Format("宽：{0}，高{1}", width, height));
        var texture = new Texture2D(width, height, TextureFormat.RGB24, false);

        // Waiting for the end of the frame lets ReadPixels copy the fully rendered screen into the
        // texture, which was sized before the wait, for example 1920 × 1080 RGB24 without mipmaps.
        yield return new WaitForEndOfFrame();

        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();


        if (!Directory.Exists(sbPath))
        {
            Directory.CreateDirectory(sbPath);
        }
        File.WriteAllBytes(dyPath, texture.EncodeToJPG());

        // The action runs only after the JPG is written, so a share started from it finds the new
        // file at dyPath.
        if (action != null) action();
    }

    /// <summary>
    /// 由于ShareSDK内置类，只能使用静态回调的方式获取分享结果
    /// </summary>
    private static void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        RyDebuger.LogError("进入分享完成handler");
        if (state == ResponseState.Success)
        {
            RyDebuger.LogError("发送获取魔方");
            RyDebuger.LogError(MiniJSON.jsonEncode(result));
            // OnShareSuccess fires on any reply to this request, and OnShareSuccessGetFreeMc only
            // when ErrorCode is Common_Success.
            RyAbsProtocol.Init(McLogicCode.Pass_GetFreeMc).AppendData("mcname", "mc_skewb_cube").SendProtocol((p) =>
            {
                if (Insatnce.OnShareSuccess != null)
                {
                    Insatnce.OnShareSuccess();
                }
                if (p.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    if (Insatnce.OnShareSuccessGetFreeMc != null)
                    {
                        Insatnce.OnShareSuccessGetFreeMc();
                    }
                }

                var detailData = RyAbsFrame.GetRyData<Implement.McDetailData>();
            });
        }
        else if (state == ResponseState.Fail)
        {
            // A failure is only logged, with the stack and msg entries from the result table; a
            // cancel is also only logged.
            RyDebuger.LogError("fail!!!!!!!!!!!!!!!! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            RyDebuger.LogError("cancel !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        }
    }
}
