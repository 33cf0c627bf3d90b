/// <summary>
/// String constants naming payment stages, each value equal to its field name.
/// </summary>
public static class PayStageCode
{
    public static string GetPrePayId_Success = "GetPrePayId_Success";

    public static string CustomPay_Success = "CustomPay_Success";

    public static string Sent_Goods = "Sent_Goods";

    public static string Custom_Error = "Custom_Error";
}
