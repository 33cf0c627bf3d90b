// Stand-in for ShareSDK (cn.sharesdk.unity3d), the third-party sign-in and share SDK: no platform client is reachable here,
// so sign-in and share requests answer ResponseState.Fail with an error table ("msg", "stack"); the share content the
// game builds stays readable on the ShareContent objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum ResponseState
    {
        Success = 1,
        Fail = 2,
        Cancel = 3,
    }

    public enum PlatformType
    {
        SinaWeibo = 1,
        QQ = 24,
        WeChat = 22,
    }

    public class ShareContent
    {
        public string Text { get; private set; }
        public string ImagePath { get; private set; }
        public string Url { get; private set; }
        public int ShareType { get; private set; }
        public readonly Dictionary<PlatformType, ShareContent> Customize = new Dictionary<PlatformType, ShareContent>();

        public void SetText(string text)
        {
            Text = text;
        }

        public void SetImagePath(string imagePath)
        {
            ImagePath = imagePath;
        }

        public void SetUrl(string url)
        {
            Url = url;
        }

        public void SetShareType(int shareType)
        {
            ShareType = shareType;
        }

        /// <summary>为某个平台单独指定分享内容</summary>
        public void SetShareContentCustomize(PlatformType platform, ShareContent content)
        {
            Customize[platform] = content;
        }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;
        public EventHandler showUserHandler;

        /// <summary>最近一次交给分享面板的内容（供检查）</summary>
        public ShareContent lastShareContent;

        private int reqID;

        /// <summary>
        /// CancelAuthorize does nothing in this stub, while ShareSDK clears the stored
        /// authorization for the platform.
        /// </summary>
        public void CancelAuthorize(PlatformType platform)
        {
        }

        /// <summary>未授权：返回空表</summary>
        public Hashtable GetAuthInfo(PlatformType platform)
        {
            return new Hashtable();
        }

        /// <summary>取用户信息（需先授权）：回调 showUserHandler，结果失败</summary>
        public int GetUserInfo(PlatformType platform)
        {
            return Fail(showUserHandler, platform, "cn.sharesdk.framework.ClientNotExistException: " + platform + " client is not available");
        }

        /// <summary>弹出分享平台列表：回调 shareHandler，结果失败</summary>
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            lastShareContent = content;
            Debug.Log("ShareSDK: share image=" + content.ImagePath + string.Concat(content.Customize.Select(c => "; " + c.Key + " text=" + c.Value.Text + " url=" + c.Value.Url)));
            // shareHandler always receives PlatformType.WeChat and the x, y position is ignored;
            // ShareSDK shows a menu and reports the platform the user picked.
            return Fail(shareHandler, PlatformType.WeChat, "cn.sharesdk.framework.ClientNotExistException: no share platform is available");
        }

        private int Fail(EventHandler handler, PlatformType platform, string message)
        {
            int id = ++reqID;
            Debug.Log("ShareSDK: " + message);
            if (handler != null)
            {
                var error = new Hashtable();
                error["msg"] = message;
                error["stack"] = string.Empty;
                handler(id, ResponseState.Fail, platform, error);
            }
            return id;
        }
    }
}
