/*
 * Plain data holders: user profile fields, a scene's asset name and a selection name.
 */
using UnityEngine;
using DG.Tweening;
using Rycommon.Frame;

namespace Implement
{
    public sealed class UserInfo
    {
        public UserInfo()
        {

        }

        public string NickName { get; set; }

        public string Email { get; set; }

        public string HeadImage { get; set; }
    }

    public sealed class McSceneInfo
    {
        /// <summary>
        /// AssetName is fixed at construction and read-only afterwards.
        /// </summary>
        public McSceneInfo(string assetName)
        {
            this.AssetName = assetName;
        }

        public string AssetName { get; private set; }
    }

    public sealed class McSelectInfo
    {
        public McSelectInfo()
        {

        }

        //魔方模型名称
        public string SelectMcName { get; private set; }
    }
}
