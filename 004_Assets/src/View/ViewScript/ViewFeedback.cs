/*
 * Feedback page: the submit button requires at least ten characters of typed text, then sends a
 * Feedback_Submit request. On success the reply's user extension replaces the cached one, and a
 * thank-you dialog is shown whose callback closes this view. Replies that are not success produce
 * no visible response.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System;


namespace View.ViewScript
{
    public class ViewFeedback : RyViewBase
    {
        /// <summary>
        /// Per-thread lazily created instance, returned by Instance.
        /// </summary>
        [ThreadStatic]
        static ViewFeedback m_Instance = null;
        private RyUEButton mButton_submit;    //提交按钮
        private UILabel mLabel_feedback;    //意见反馈label

        private UIInput input_feedback;

        private ViewFeedback()
            : base("view_feedback", false, RyViewType.Top, Implement.View.ImplViewId.ViewFeedback, ViewHasFixedType.Have, false, true, false, null)
        {
        }

        public static ViewFeedback Instance
        {
            get
            {
                return m_Instance ?? (m_Instance = new ViewFeedback());
            }
        }

        protected override void InitData()
        {
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            mButton_submit = GetElement<RyUEButton>("button_submit");
            mLabel_feedback = GetElement<UILabel>("label_feedback");
            input_feedback = GetElement<UIInput>("input_feedback");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            mButton_submit.OnClicked = mButton_submit_Click;
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            SetRyLabelForIl8n("label_feedback", "请输入您的宝贵意见");
            SetRyLabelForIl8n("label_feedback_title", "意见反馈");
            SetRyLabelForIl8n("label_submit", "提交");
        }

        protected override void DrawDynamicView()
        {
        }


       /// <summary>
       /// mButton_submit的OnClick事件
       /// </summary>
        void mButton_submit_Click()
        {
           
            // Length counts UTF-16 characters, so ten Chinese characters pass; a nine-character
            // entry shows the hint dialog and nothing is sent.
            if (input_feedback.value.Length < 10)
            {
                this.CreateDialogView("您要多写点宝贵意见我们才能更好的改进啊，请您留下10个字以上的宝贵留言。");
                return;
            }
            // Builds, fills and sends the request in one chain; the content sent under
            // feedbackContent is read from label_feedback's text, and the callback runs when the
            // reply arrives.
            RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Feedback_Submit)
                .AppendData("feedbackContent", mLabel_feedback.text)
                .SendProtocol(protocol =>
                {

                    if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                    {
                        // The reply's DtoUserExtend overwrites the cached user data so client
                        // state follows the server after submission.
                        DtoUserExtend dtoUserExtend = protocol.GetMessage<DtoUserExtend>();
                        Velmelor.Frame.RyAbsFrame.GetRyData<Implement.AbsUserData>().DtoUserExtend = dtoUserExtend;
                        // The view closes only when the thank-you dialog's callback fires, not
                        // when the reply arrives.
                        this.CreateDialogView("您的宝贵意见我们已经收到，感谢您的支持！", null, null, new EventDelegate.Callback(() =>
                        {
                            CloseAndReturn();
                        }));
                    }

                });
        }
    }
}
