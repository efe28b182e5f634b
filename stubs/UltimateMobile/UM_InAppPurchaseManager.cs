// Stand-in for the billing service: it connects, lists this game's product, and answers unpaid.
// Only a test's own call marks a product purchased.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppProduct
{
    public string id;
    public string LocalizedPrice;
}

public class UM_BaseResult
{
    public bool isSuccess;
}

public class UM_BillingConnectionResult : UM_BaseResult { }

public class UM_PurchaseResult : UM_BaseResult
{
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager
{
    public static UM_InAppPurchaseManager Client { get; internal set; } = new UM_InAppPurchaseManager();
    public static readonly List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct> { new UM_InAppProduct { id = "remove_ads_yumyio", LocalizedPrice = "$1.99" } };
    internal readonly HashSet<string> purchased = new HashSet<string>();

    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public event Action<UM_BaseResult> OnRestoreFinished;
    public event Action<UM_BillingConnectionResult> OnServiceConnected;

    public void Connect()
    {
        Debug.Log("Store Connect");
        OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
    }

    public void Purchase(string productId)
    {
        Debug.Log("Store Purchase " + productId);
        // isSuccess stays false, so every purchase reports failure; an unknown id still gets a
        // product.
        OnPurchaseFinished?.Invoke(new UM_PurchaseResult { product = InAppProducts.Find(p => p.id == productId) ?? new UM_InAppProduct { id = productId } });
    }

    public void RestorePurchases()
    {
        Debug.Log("Store RestorePurchases");
        OnRestoreFinished?.Invoke(new UM_BaseResult());
    }

    public bool IsProductPurchased(string productId) => purchased.Contains(productId);
}
