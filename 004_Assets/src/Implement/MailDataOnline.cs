/*
 * Implements the mail requests over the network. Mail lists arrive through the enter-game and
 * loop-update events and go to SetMails. Each request sends one protocol through Request, and only
 * a success reply applies the local change from AbsMailData and runs the caller's callbacks.
 * Replies to award, gift and send requests also carry the user extension data, which is stored
 * before the callbacks run.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Share_mc.Protocol;
using Velmelor.Frame;
using Velmelor.Net;

namespace Implement
{
    /// <summary>
    /// 邮件数据（联网）：数据来自进入游戏与轮询，操作通过 Mail_* / SystemMail_* 协议
    /// </summary>
    public sealed class MailDataOnline : AbsMailData
    {
        #region 单例
        [ThreadStatic]
        private static MailDataOnline m_Instance;
        private MailDataOnline() { }
        public static MailDataOnline Instance
        {
            get { return m_Instance ?? (m_Instance = new MailDataOnline()); }
        }
        #endregion

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
            // Both handlers are registered under the value of this object's ToString().
            EventModule.AddEvent(EventCode.Data_EnterGameCompleted, OnEnterGame, ToString());
            EventModule.AddEvent(EventCode.Data_LoopUpdate, OnLoopUpdate, ToString());
        }

        private void OnEnterGame(RyEventData eventData)
        {
            DtoEnterGame dtoEnterGame = eventData.Data as DtoEnterGame;
            if (dtoEnterGame != null)
            {
                // Enter-game data carries only player mail, so null keeps the current system mail
                // list.
                SetMails(dtoEnterGame.DtoMailList, null);
            }
        }

        private void OnLoopUpdate(RyEventData eventData)
        {
            DtoLoopUpdate dtoLoopUpdate = eventData.Data as DtoLoopUpdate;
            if (dtoLoopUpdate != null)
            {
                // A null field in the loop update leaves that list unchanged.
                SetMails(dtoLoopUpdate.MailData, dtoLoopUpdate.SystemMailList);
            }
        }

        /// <summary>
        /// 发送请求，成功后更新用户数据（领取/赠送类回包为 DtoUserExtend）并执行 onSuccess
        /// </summary>
        private static void Request(RyAbsProtocol protocol, bool isUserExtendResp, Action onSuccess)
        {
            // Any error code other than success returns silently: no local change, no user data
            // update and no callback, so the caller is never told of the failure.
            protocol.SendProtocol(p =>
            {
                if (p.ErrorCode != RyErrorCode.Common_Success.Value)
                {
                    return;
                }
                if (isUserExtendResp)
                {
                    // The user extension data is replaced before onSuccess, so callbacks already
                    // see the new values.
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = p.GetMessage<DtoUserExtend>();
                }
                // onSuccess is called without a null check; every caller here passes a non-null
                // delegate.
                onSuccess();
            });
        }

        public override void SendMail(DtoMail dtoMail, Action callback, int targetId)
        {
            // The target player's id travels as the TargetID field.
            Request(RyAbsProtocol.Init(McLogicCode.Mail_SendMail, dtoMail).AppendData("TargetID", targetId), true, () =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public override void RequestSetMailBeenRead(int mailId)
        {
            Request(RyAbsProtocol.Init(McLogicCode.Mail_SetMailBeenRead).AppendData("id", mailId), false, () => OnMailBeenRead(mailId));
        }

        public override void RequestDeleteMail(int mailId, Action onGetGoods, Action onDeleted = null)
        {
            // Collecting the goods is the same request that removes the mail, so on success the
            // mail is dropped locally before onGetGoods and then onDeleted run.
            Request(RyAbsProtocol.Init(McLogicCode.Mail_GetGoods).AppendData("id", mailId), true, () =>
            {
                OnMailDeleted(mailId);
                if (onGetGoods != null)
                {
                    onGetGoods();
                }
                if (onDeleted != null)
                {
                    onDeleted();
                }
            });
        }

        public override void RequestAutoGetPlayerMail(Action callback)
        {
            // The callback runs before OnAllPlayerGoodsGot, so it sees the statuses from before
            // the collection.
            Request(RyAbsProtocol.Init(McLogicCode.Mail_AutoGetAllGoods), true, () =>
            {
                if (callback != null)
                {
                    callback();
                }
                OnAllPlayerGoodsGot();
            });
        }

        public override void RequestDeleteBeenRead()
        {
            // Local removal of read mails waits for the server's success reply.
            Request(RyAbsProtocol.Init(McLogicCode.Mail_DeleteAllBeenRead), false, OnPlayerBeenReadDeleted);
        }

        public override void RequestSystemMailBeenRead(DtoSystemMail systemMail)
        {
            //有奖励的邮件在领取奖励时才设为已读
            if (systemMail.isHasAward())
            {
                return;
            }
            // Sends the mail's Id; on success the passed object itself is marked read.
            Request(RyAbsProtocol.Init(McLogicCode.SystemMail_BeenRead).AppendData("id", systemMail.Id), false, () => OnSystemMailBeenRead(systemMail));
        }

        public override void RequestSystemMailGetAward(DtoSystemMail systemMail, Action callback)
        {
            Request(RyAbsProtocol.Init(McLogicCode.SystemMail_GetAward).AppendData("id", systemMail.Id), true, () =>
            {
                // Collecting an award is what marks the system mail read.
                OnSystemMailBeenRead(systemMail);
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public override void RequestAutoGetSystemMail(Action callback)
        {
            Request(RyAbsProtocol.Init(McLogicCode.SystemMail_AutoGet), true, () =>
            {
                if (callback != null)
                {
                    callback();
                }
                OnAllSystemAwardGot();
            });
        }

        public override void RequestDeleteSystemMail(DtoSystemMail systemMail, Action callback)
        {
            // This reply holds no user data, so the flag is false.
            Request(RyAbsProtocol.Init(McLogicCode.SystemMail_DeleteSingleMail).AppendData("id", systemMail.Id), false, () =>
            {
                OnSystemMailDeleted(systemMail);
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public override void RequestDeleteAllSystemMailBeenRead()
        {
            Request(RyAbsProtocol.Init(McLogicCode.SystemMail_DeleteBeenReadSystemMail), false, OnSystemBeenReadDeleted);
        }
    }
}
