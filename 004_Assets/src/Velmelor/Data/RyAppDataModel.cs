/*
 * Keeps app-wide state in one static class: a string-keyed dictionary of values stored together
 * with the object that set them, plus public static fields for server address, version and network
 * status. SetData adds or replaces an entry and logs which of the two happened, and GetData
 * returns the stored value or logs an error and returns null. ServerPort is computed from
 * ServerFullUrl on first read and then cached in CurrentServerPort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Velmelor.Data;
using Velmelor.DefaultFrameImplement;

namespace Velmelor.Data
{
    /// <summary>
    /// 框架全局数据模型
    /// 这个类内保存了多个数据对象，建议将这个类定位为框架数据载体类，不建议在此类内增加数据定义
    /// </summary>
    public static class RyAppDataModel
    {
        /// <summary>
        /// 全局数据集合
        /// </summary>
        private static readonly Dictionary<string, AppDataInfo> AppDatadDictionary =
            new Dictionary<string, AppDataInfo>();
        /// 服务器Url
        public static string ServerUrl;

        /// 带端口号的服务器Url
        public static string ServerFullUrl;

        /// 一定要实时更新赋值 版本验证
        public static bool IsVersionValid;

        /// 网络是否出错
        public static bool IsNetError;

        /// 合作者列表
        public static List<string> NationalityList;


        /// 当前期信息
        public static DtoReq_CurrentPeriod CurrentPeriod;


        /// 当前选中的合作者
        public static string selectNationality;

        /// 更新版本号
        public static string NewVersion;

        /// 更新说明
        public static string NewVersionContent;

        /// <summary>
        /// 开启显示屏屏幕Log
        /// </summary>
        public static bool IsOpenScreenLog;

        ///< summary>
        ///轮训更新间隔
        public static int LoopUpdateGap;

        ///< summary>
        ///是否在游戏场景快速输入输出日志
        public static bool IsScreenLogOnScene = false;

        //< summary>
        //<是否开启第三方账户接入
        public static bool IsOpenThridAccount;

        public static string WxOpenId;

        /// <summary>
        /// 获取服务器端口号
        /// </summary>
        public static int ServerPort
        {
            // The first read parses the port and stores it; later reads return the cached number
            // even if ServerFullUrl has changed since.
            get
            {
                if (CurrentServerPort == -1)
                {
                    string serverProt = ServerFullUrl.Split(':').Last().Substring(0, 4);
                    CurrentServerPort = Convert.ToInt32(serverProt);
                }
                return CurrentServerPort;
            }
        }

        /// <summary>
        /// -1 means not parsed yet; the getter replaces it on first read.
        /// </summary>
        private static int CurrentServerPort = -1;

        /// <summary>
        /// 根据指定的键值获取数据
        /// </summary>
        /// <param name="key">指定的数据描述键值</param>
        /// <returns></returns>
        public static object GetData(string key)
        {
            // A stored null and a missing key both return null; only the logged error tells them
            // apart.
            if (AppDatadDictionary.ContainsKey(key) == true)
            {
                AppDataInfo dataInfo = AppDatadDictionary[key];
                return dataInfo.Data;
            }
            RyDebuger.LogError(string.Format("指定的全局数据索引键值{0}没有缓存数据！", key));
            return null;
        }

        /// <summary>
        /// 设置指定的数据
        /// </summary>
        /// <param name="key">指定的数据描述键值</param>
        /// <param name="data">想要缓存的数据</param>
        /// <param name="creater">数据创建者</param>
        public static void SetData(object creater, string key, object data)
        {
            if (AppDatadDictionary.ContainsKey(key))
            {
                // The whole wrapper is replaced, so the recorded creator becomes the latest
                // setter, not the first.
                AppDatadDictionary[key] = new AppDataInfo(creater, data);
                RyDebuger.Log(string.Format("指定的全局数据索引键值{0}的缓存数据被更新,更新对象为{1}", key, creater));
            }
            else
            {
                AppDatadDictionary.Add(key, new AppDataInfo(creater, data));
                RyDebuger.Log(string.Format("指定的全局数据索引键值{0}的缓存数据被创建,创建对象为{1}", key, creater));
            }
        }

        /// <summary>
        /// 数据信息包装类
        /// </summary>
        private class AppDataInfo
        {
            public object Data;
            public object DataCreater;

            public AppDataInfo(object creater, object data)
            {
                DataCreater = creater;
                this.Data = data;
            }
        }
    }
}
