/*
 * Holds the two callbacks ViewMcList invokes: OnChooseMc with the picked puzzle name, and OnClose,
 * which is optional, when closing completes.
 */
using System;
public class ViewMcListInfo
{
    public ViewMcListInfo()
    {
    }

    public ViewMcListInfo(Action<string> onChooseMc, Action onClose = null)
    {
        this.OnChooseMc = onChooseMc;
        this.OnClose = onClose;
    }
    /// <summary>
    /// 选择回调
    /// </summary>
    public Action<string> OnChooseMc;

    public Action OnClose;
}
