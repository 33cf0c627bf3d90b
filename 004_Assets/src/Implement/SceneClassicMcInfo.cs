/*
 * Passes the chosen cube's asset name to classic difficulty selection.
 */
namespace Implement
{
    /// <summary>
    /// 经典模式选择难度时传入的魔方信息
    /// </summary>
    public class SceneClassicMcInfo
    {
        public string AssetName;
    }
}
