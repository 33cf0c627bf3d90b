/*
 * Holds the player mail and system mail lists and their unread counts, and leaves the request
 * methods to subclasses. Subclasses call the protected On* methods once a request succeeds; each
 * one edits the lists in place and then runs OnChanged, which calls DataChange and recomputes the
 * red point, so RedPoint_MailUpdate is issued after every local change. SetMails replaces whole
 * lists from incoming data and also recomputes the red point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Data;
using Velmelor.Extend;

namespace Implement
{
    /// <summary>
    /// 邮件数据：玩家邮件与系统邮件
    /// <para>玩家邮件 GetStatus：0 未读，1 物品已领取，2 已读</para>
    /// </summary>
    public abstract class AbsMailData : RyDataBase
    {
        /// <summary>
        /// Starts with empty lists so GetRedPoint and the On* methods can run before any data
        /// arrives.
        /// </summary>
        protected AbsMailData()
        {
            Mails = new List<DtoMail>();
            SystemMailList = new DtoSystemMailList();
        }

        /// <summary>
        /// 玩家邮件
        /// </summary>
        public List<DtoMail> Mails { get; protected set; }

        /// <summary>
        /// 系统邮件
        /// </summary>
        public DtoSystemMailList SystemMailList { get; protected set; }

        /// <summary>
        /// 玩家邮件红点数（未读）
        /// </summary>
        public int playerRedPointNum { get; private set; }

        /// <summary>
        /// 系统邮件红点数（未读）
        /// </summary>
        public int systemRedPointNum { get; private set; }

        #region 请求

        /// <summary>
        /// 发送邮件（赠送体力/金币）
        /// </summary>
        public abstract void SendMail(DtoMail dtoMail, Action callback, int targetId);

        /// <summary>
        /// 玩家邮件设为已读
        /// </summary>
        public abstract void RequestSetMailBeenRead(int mailId);

        /// <summary>
        /// 领取邮件物品并删除邮件
        /// </summary>
        public abstract void RequestDeleteMail(int mailId, Action onGetGoods, Action onDeleted = null);

        /// <summary>
        /// 一键领取所有玩家邮件的物品
        /// </summary>
        public abstract void RequestAutoGetPlayerMail(Action callback);

        /// <summary>
        /// 删除所有已读玩家邮件
        /// </summary>
        public abstract void RequestDeleteBeenRead();

        /// <summary>
        /// 系统邮件设为已读
        /// </summary>
        public abstract void RequestSystemMailBeenRead(DtoSystemMail systemMail);

        /// <summary>
        /// 领取一封系统邮件的奖励
        /// </summary>
        public abstract void RequestSystemMailGetAward(DtoSystemMail systemMail, Action callback);

        /// <summary>
        /// 一键领取所有系统邮件的奖励
        /// </summary>
        public abstract void RequestAutoGetSystemMail(Action callback);

        /// <summary>
        /// 删除一封系统邮件
        /// </summary>
        public abstract void RequestDeleteSystemMail(DtoSystemMail systemMail, Action callback);

        /// <summary>
        /// 删除所有已读系统邮件
        /// </summary>
        public abstract void RequestDeleteAllSystemMailBeenRead();

        #endregion

        #region 本地数据变更

        /// <summary>
        /// 计算红点并通知
        /// </summary>
        public void GetRedPoint()
        {
            // Player mails count as unread only at GetStatus 0 and system mails only at UnRead;
            // the event carries the sum, e.g. 2 unread player mails and 1 unread system mail issue
            // 3.
            playerRedPointNum = Mails.Count(mail => mail.GetStatus == 0);
            systemRedPointNum = SystemMailList.SystemMails.Count(mail => mail.Status == (int)McMailStatus.UnRead);
            this.ExIssueEvent(EventCode.RedPoint_MailUpdate, playerRedPointNum + systemRedPointNum);
        }

        protected void SetMails(List<DtoMail> mails, DtoSystemMailList systemMailList)
        {
            // A null argument keeps the current list, so a caller can refresh only one of the two
            // lists.
            if (mails != null)
            {
                Mails = mails;
            }
            if (systemMailList != null)
            {
                SystemMailList = systemMailList;
            }
            GetRedPoint();
        }

        protected void OnMailBeenRead(int mailId)
        {
            DtoMail mail = Mails.Find(item => item.Id == mailId);
            // Only status 0 moves to 2; a mail already at 1 or 2, or an id not in the list, is
            // left alone, yet OnChanged still runs.
            if (mail != null && mail.GetStatus == 0)
            {
                mail.GetStatus = 2;
            }
            OnChanged();
        }

        protected void OnMailDeleted(int mailId)
        {
            Mails.RemoveAll(item => item.Id == mailId);
            OnChanged();
        }

        protected void OnAllPlayerGoodsGot()
        {
            Mails.ForEach(mail =>
            {
                // Every mail with an award is set to 1 whatever its previous status was, including
                // 2.
                if (mail.isHasAward())
                {
                    mail.GetStatus = 1;
                }
            });
            OnChanged();
        }

        protected void OnPlayerBeenReadDeleted()
        {
            // Removes every mail whose status is anything other than 0, so both read and collected
            // mails go.
            Mails.RemoveAll(mail => mail.GetStatus != 0);
            OnChanged();
        }

        protected void OnSystemMailBeenRead(DtoSystemMail systemMail)
        {
            // Changes the given object itself, so the list only reflects it when this is the same
            // instance the list holds.
            systemMail.Status = (int)McMailStatus.BeenRead;
            OnChanged();
        }

        protected void OnAllSystemAwardGot()
        {
            SystemMailList.SystemMails.ForEach(mail =>
            {
                // Unread system mails without an award keep their UnRead status and stay in the
                // red point count.
                if (mail.Status == (int)McMailStatus.UnRead && mail.isHasAward())
                {
                    mail.Status = (int)McMailStatus.BeenRead;
                }
            });
            OnChanged();
        }

        protected void OnSystemMailDeleted(DtoSystemMail systemMail)
        {
            // Matches by Id, so passing a copy of the mail still removes the listed one.
            SystemMailList.SystemMails.RemoveAll(mail => mail.Id == systemMail.Id);
            OnChanged();
        }

        protected void OnSystemBeenReadDeleted()
        {
            SystemMailList.SystemMails.RemoveAll(mail => mail.Status == (int)McMailStatus.BeenRead);
            OnChanged();
        }

        /// <summary>
        /// DataChange runs before the red point is recomputed and its event issued.
        /// </summary>
        private void OnChanged()
        {
            DataChange();
            GetRedPoint();
        }

        #endregion
    }
}
