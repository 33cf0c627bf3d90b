namespace Implement
{
    /// <summary>
    /// 系统邮件状态（DtoSystemMail.Status）
    /// </summary>
    public enum McMailStatus : byte
    {
        /// <summary>
        /// 未读（奖励未领取）
        /// </summary>
        UnRead = 1,
        /// <summary>
        /// 已读（奖励已领取）
        /// </summary>
        BeenRead = 2,
    }
}
