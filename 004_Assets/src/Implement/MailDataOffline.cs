/*
 * Implements the mail requests without any network call: each request applies the matching local
 * change from AbsMailData at once and runs its callbacks, in the same order MailDataOnline uses
 * after a success reply.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Implement
{
    /// <summary>
    /// 邮件数据（离线测试）：不发协议，邮件只在本地变更
    /// </summary>
    public sealed class MailDataOffline : AbsMailData
    {
        #region 单例
        /// <summary>
        /// ThreadStatic gives each thread its own lazily built instance.
        /// </summary>
        [ThreadStatic]
        private static MailDataOffline _instance;
        private MailDataOffline() { }
        public static MailDataOffline Instance
        {
            get { return _instance ?? (_instance = new MailDataOffline()); }
        }
        #endregion

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
        }

        /// <summary>
        /// Skips null callbacks so the optional ones can be omitted.
        /// </summary>
        private static void Invoke(Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public override void SendMail(DtoMail dtoMail, Action callback, int targetId)
        {
            // No mail data changes here; only the callback runs.
            Invoke(callback);
        }

        public override void RequestSetMailBeenRead(int mailId)
        {
            OnMailBeenRead(mailId);
        }

        public override void RequestDeleteMail(int mailId, Action onGetGoods, Action onDeleted = null)
        {
            OnMailDeleted(mailId);
            Invoke(onGetGoods);
            Invoke(onDeleted);
        }

        public override void RequestAutoGetPlayerMail(Action callback)
        {
            // The callback runs before the statuses change, so it still sees the old statuses and
            // red point count.
            Invoke(callback);
            OnAllPlayerGoodsGot();
        }

        public override void RequestDeleteBeenRead()
        {
            OnPlayerBeenReadDeleted();
        }

        public override void RequestSystemMailBeenRead(DtoSystemMail systemMail)
        {
            // Mails carrying an award stay unread until RequestSystemMailGetAward marks them read.
            if (!systemMail.isHasAward())
            {
                OnSystemMailBeenRead(systemMail);
            }
        }

        public override void RequestSystemMailGetAward(DtoSystemMail systemMail, Action callback)
        {
            OnSystemMailBeenRead(systemMail);
            Invoke(callback);
        }

        public override void RequestAutoGetSystemMail(Action callback)
        {
            // As with player mail, the callback runs before the statuses change.
            Invoke(callback);
            OnAllSystemAwardGot();
        }

        public override void RequestDeleteSystemMail(DtoSystemMail systemMail, Action callback)
        {
            OnSystemMailDeleted(systemMail);
            Invoke(callback);
        }

        public override void RequestDeleteAllSystemMailBeenRead()
        {
            OnSystemBeenReadDeleted();
        }
    }
}
