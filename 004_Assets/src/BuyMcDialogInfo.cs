/*
 * Holds the model data and the callbacks that ViewBuyMcDialog reads from its event data. The
 * constructor never sets OnShareSuccess, so a caller that needs it must assign it directly.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;

public class BuyMcDialogInfo
{
    public Action OnSuccess;
    public DtoMcInfo mcInfo;
    public Action OnShareSuccess;
    public Action OnClickWidgetRoot;
    public Action OnClickOK;
    public BuyMcDialogInfo()
    {
        
    }

    public BuyMcDialogInfo(DtoMcInfo mcinfo, Action success,Action onClickWidgetRoot = null,Action onClickOK = null )
    {
        mcInfo = mcinfo;
        OnSuccess = success;
        OnClickWidgetRoot = onClickWidgetRoot;
        OnClickOK = onClickOK;
    }
}
