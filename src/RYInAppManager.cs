using System;
using UnityEngine.Purchasing;

// The game's in-app purchases, through the store (Unity IAP).
public class RYInAppManager
{
    static RYInAppManager mGlobalRef;

    public static RYInAppManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYInAppManager();
        }
        return mGlobalRef;
    }

    // inCallback gets whether the store says the product is paid; only then may the caller credit it. A purchase that
    // is not paid is marked failed (RYAdsManager.IS_IAP_PURCHASE_FAIL) for the screen the shop closes to.
    public void PurchaseProduct(string inProductId, Action<bool> inCallback)
    {
        UnityPurchasing.Purchase(inProductId, (bool paid) =>
        {
            RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL = !paid;
            inCallback(paid);
        });
    }

    // inCallback gets whether the store answered the restore; what it restored is what the store now owns.
    public void RestorePurchases(Action<bool> inCallback)
    {
        UnityPurchasing.RestoreTransactions((bool success) =>
        {
            if (inCallback != null)
            {
                inCallback(success);
            }
        });
    }
}
