using System;
using Velmelor.Extend;
using Velmelor.Frame;
using UnityEngine;

namespace Velmelor.View.Ugui
{
    /// <summary>
    /// 对话视图 数据
    /// </summary>
    public class RyUguiViewDialogInfo
    {
        /// <summary>
        /// 为了 性能 懒汉方式 改变对象赋值. 变为分别赋值
        /// </summary>
        public RyUguiViewDialogInfo()
        {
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
        /// 跳过事件委托
        /// </summary>
        public Action SkipAction { get; private set; }

        /// <summary>
        /// 取消事件委托
        /// </summary>
        public Action CancelAction { get; private set; }

        /// <summary>
        /// 确认事件委托
        /// </summary>
        public Action EnsureAction { get; private set; }

        /// <summary>
        /// 初始化所有
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="skipAction"></param>
        /// <param name="cancelAction"></param>
        /// <param name="ensureAction"></param>
        /// <returns></returns>
        public RyUguiViewDialogInfo init(string message, string title = null, Action ensureAction = null,
            Action cancelAction = null, Action skipAction = null)
        {
            // Every field is overwritten, and omitted arguments reset to null. A reused instance
            // therefore carries no delegates from an earlier dialog. The method returns this so
            // calls can be chained.
            Message = message;
            Title = title;

            // The parameter order is ensure, cancel, skip. This differs from the order of the
            // properties above.
            EnsureAction = ensureAction;
            CancelAction = cancelAction;
            SkipAction = skipAction;

            return this;
        }
    }
}
