/*
 * Declares one read-write Text property for UI elements.
 */
namespace Velmelor.UIExtendFrame.Ngui
{
    /// <summary>
    /// 可读写文本的UI元素
    /// </summary>
    public interface IRyText
    {
        string Text { get; set; }
    }
}
