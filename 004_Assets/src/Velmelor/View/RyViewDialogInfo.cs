/*
 * Data for a dialog view: message and title in plain or Il8nString form, button presence flags,
 * skip and confirm callbacks, button texts, and whether clicking the root closes the dialog. The
 * two constructors set the same flags and callbacks but fill only one text pair and leave the
 * other null, so the pair that is set shows which form was used.
 */
using UnityEngine;

namespace Velmelor.View 
{
    /// <summary>
    /// 对话视图 数据
    /// </summary>
    public class RyViewDialogInfo
    {
        //设置多语言文字
        public void SetIl8n(string confirm,string cancel)
        {
            // Replaces both button texts at once; passing null replaces a default text with null.
            _confirmTxt = confirm;
            _cancelTxt = cancel;
        }

        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="skip">跳过按钮委托</param>
        /// <param name="ensure">确认按钮委托</param>
        /// <param name="hasConfirm">是否含有确认按钮</param>
        /// <param name="hasCancel">是否含有取消按钮</param>
        /// <param name="isBanClickRootClose">禁用点击根物体关闭, 同时也意味着强制选择</param>
        public RyViewDialogInfo(string message, string title = null, EventDelegate.Callback skip = null,
            EventDelegate.Callback ensure = null,
            bool hasConfirm = true, bool hasCancel = false, bool isBanClickRootClose = true)
        {
            // With default arguments only the confirm button is shown, no callbacks are set, and
            // IsBanClickRootClose is true.
            Title = title;
            Message = message;
            HasConfirm = hasConfirm;
            HasCancel = hasCancel;
            SkipDelegate = skip;
            OkDelegate = ensure;
            IsBanClickRootClose = isBanClickRootClose;
        }

        public RyViewDialogInfo(Il8nString message, Il8nString title = null, EventDelegate.Callback skip = null,
            EventDelegate.Callback ensure = null,
            bool hasConfirm = true, bool hasCancel = false, bool isBanClickRootClose = true)
        {
            // Only the Il8nString pair is filled here; Message and Title stay null.
            Message_Il8n = message;
            Title_Il8n = title;
            HasConfirm = hasConfirm;
            HasCancel = hasCancel;
            SkipDelegate = skip;
            OkDelegate = ensure;
            IsBanClickRootClose = isBanClickRootClose;
        }

        /// <summary>
        /// 描述文字
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// The default button texts stay in place unless SetIl8n or the setters replace them.
        /// </summary>
        private string _confirmTxt = "确定";
        public string ConfirmTxt
        {
            get { return _confirmTxt; }
            set { _confirmTxt = value; }
        }



        private string _cancelTxt = "取消";
        public string CancelTxt
        {
            get { return _cancelTxt; }
            set { _cancelTxt = value; }
        }



        /// <summary>
        /// 是否含有确认按钮
        /// </summary>
        public bool HasConfirm { get; private set; }


        /// <summary>
        /// 是否含有取消按钮 
        /// </summary>
        public bool HasCancel { get; private set; }

        /// <summary>
        /// 跳过事件委托
        /// </summary>
        public EventDelegate.Callback SkipDelegate { get; private set; }

        /// <summary>
        /// 确认事件委托
        /// </summary>
        public EventDelegate.Callback OkDelegate { get; private set; }

        /// <summary>
        /// 禁用点击根物体关闭, 同时也意味着强制选择 true 开启点击关闭 false 关闭点击关闭
        /// </summary>
        public bool IsBanClickRootClose { get; private set; }


        /// <summary>
        /// Filled only by the Il8nString constructor; after the string constructor both properties
        /// are null.
        /// </summary>
        public Il8nString Message_Il8n { get; private set; }
        public Il8nString Title_Il8n { get; private set; }
    }
}
