// Stand-in for the in-app billing plug-in (UM_ / IOS classes): no store is reached. Init connects at
// once; a purchase answers unpaid unless a test called PayNextPurchase(). Product prices come from
// the static Prices table, the store console's catalogue of the market's six products with the USD
// prices of src/Resources/Data.txt's CashPrice; an unknown id answers "--".
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_InAppProduct
{
    public string id;
    public string LocalizedPrice;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager
{
    public static UM_InAppPurchaseManager instance = new UM_InAppPurchaseManager();
    public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
    public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
    public static Dictionary<string, string> Prices = new Dictionary<string, string>
    {
        { "coin_1", "$0.99" },
        { "coin_2", "$4.99" },
        { "coin_3", "$9.99" },
        { "all_features", "$2.99" },
        { "all_maps", "$1.99" },
        { "all_cars", "$1.99" }
    };
    static bool payNext;

    public bool IsInited { get; private set; }

    /// <summary>Test-only: the next Purchase (and only that one) answers paid.</summary>
    public static void PayNextPurchase()
    {
        payNext = true;
    }

    public void Init()
    {
        IsInited = true;
        Debug.Log("[UM_InAppPurchaseManager] connected");
        if (OnBillingConnectFinishedAction != null)
            OnBillingConnectFinishedAction(new UM_BillingConnectionResult { isSuccess = true });
    }

    public void Purchase(string id)
    {
        bool paid = payNext;
        payNext = false;
        Debug.Log("[UM_InAppPurchaseManager] purchase " + id + (paid ? ": paid" : ": not paid"));
        if (OnPurchaseFlowFinishedAction != null)
            OnPurchaseFlowFinishedAction(new UM_PurchaseResult { isSuccess = paid, product = GetProductById(id) });
    }

    public UM_InAppProduct GetProductById(string id)
    {
        string price;
        return new UM_InAppProduct { id = id, LocalizedPrice = Prices.TryGetValue(id, out price) ? price : "--" };
    }
}

public class IOSInAppPurchaseManager
{
    public static IOSInAppPurchaseManager instance = new IOSInAppPurchaseManager();

    public void RestorePurchases()
    {
        Debug.Log("[IOSInAppPurchaseManager] restore: nothing to restore");
    }
}

public class BaseIOSFeaturePreview : MonoBehaviour
{
}
