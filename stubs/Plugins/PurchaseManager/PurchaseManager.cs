// Stand-in for the in-app purchase component (iOS IAP billing): no store is reachable, so a purchase never completes and
// OnIosPaySuccess is not called. Only a test may set SimulatePaid to have the store report the purchase paid.
using System;
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    /// <summary>仅供测试：为 true 时购买立即成功</summary>
    public static bool SimulatePaid = false;

    public Action<string> OnIosPaySuccess;

    /// <summary>发起购买；商店不可用时只记日志（未支付）</summary>
    public void OnPurchaseClicked(string productId)
    {
        if (SimulatePaid && OnIosPaySuccess != null)
        {
            OnIosPaySuccess(productId);
            return;
        }
        Debug.Log("PurchaseManager: store unavailable, purchase of " + productId + " not completed");
    }
}
