namespace Implement
{
    /// <summary>
    /// 可选的朗读语音（RTVoice 语音资源名）
    /// </summary>
    public enum RuntimeVoiceName
    {
        /// <summary>
        /// Member names follow the RTVoice resource names as written; keep them unchanged.
        /// </summary>
        David_346_16000,
        Hazel_963_16000,
        Zira_851_44000,
    }
}
