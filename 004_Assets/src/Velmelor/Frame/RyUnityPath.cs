/*
 * Builds AssetBundle and log folder paths under Unity's persistent data and streaming assets
 * folders; each ends with a slash, so callers append a file name directly.
 */
using UnityEngine;

namespace Velmelor.Frame
{
    /// <summary>
    /// 沙箱与流媒体目录路径
    /// </summary>
    public static class RyUnityPath
    {
        /// <summary>
        /// 沙箱AssetBundle目录
        /// </summary>
        public static string SandboxAssetBundlePath
        {
            get { return Application.persistentDataPath + "/AssetBundle/"; }
        }

        /// <summary>
        /// 流媒体AssetBundle目录
        /// </summary>
        public static string StreamingAssetBundlePath
        {
            get { return Application.streamingAssetsPath + "/AssetBundle/"; }
        }

        /// <summary>
        /// 沙箱日志目录
        /// </summary>
        public static string SandboxLogPath
        {
            get { return Application.persistentDataPath + "/Log/"; }
        }
    }
}
