/*
 * Carries the choice between buying time or steps, plus the success and cancel callbacks, to the
 * dare purchase dialog.
 */
using System;

public class DareBuyDialogInfo
{
    public Action OnSuccess;

    public Action OnCancel;

    public bool isBuyTime;

    public DareBuyDialogInfo()
    {

    }

    public DareBuyDialogInfo(bool isbuyTime, Action onSuccess, Action onCancel)
    {
        isBuyTime = isbuyTime;
        OnSuccess = onSuccess;
        OnCancel = onCancel;
    }
}
