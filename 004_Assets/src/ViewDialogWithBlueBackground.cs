/*
 * Singleton dialog view bound to the blue-background layout; all dialog behaviour comes from
 * RyViewDialog, and the instance is created lazily per thread.
 */
using System;
using Velmelor.View;
using Velmelor.View.Ngui;

public class ViewDialogWithBlueBackground : RyViewDialog
{
    [ThreadStatic]
    private static ViewDialogWithBlueBackground _instance;

    private ViewDialogWithBlueBackground()
        : base("view_dialog_with_blue_background", false, RyViewType.Normal, (RyViewId)Implement.View.ImplViewId.ViewDialogWithBlueBackground, ViewHasFixedType.Ignore, false, false, false)
    {
    }

    public static ViewDialogWithBlueBackground Instance
    {
        get
        {
            return _instance
                ?? (_instance = new ViewDialogWithBlueBackground());
        }
    }
}
