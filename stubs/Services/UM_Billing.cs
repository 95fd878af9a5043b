// Stand-in for the mobile services plug-in (billing): products from Resources/StoreProducts.txt; a purchase or restore succeeds only for ServicesStandIn.paidProducts.
using System;
using System.Collections.Generic;
using System.IO;

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    public static Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
    public static Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
    public static Action<UM_BaseResult> OnPurchasesRestoreFinishedAction;

    public bool IsInited;

    List<UM_InAppProduct> products;
    HashSet<string> purchased = new HashSet<string>();

    public void Init()
    {
        IsInited = true;
        // This stub reports success at once; the plug-in reports only after connecting to the
        // store, which may fail.
        if (OnBillingConnectFinishedAction != null) OnBillingConnectFinishedAction(new UM_BillingConnectionResult { isSuccess = true });
    }

    public UM_InAppProduct GetProductById(string id)
    {
        return Products().Find(p => p.id == id);
    }

    public bool IsProductPurchased(UM_InAppProduct product)
    {
        return product != null && purchased.Contains(product.id);
    }

    public void Purchase(string productId)
    {
        UM_InAppProduct product = GetProductById(productId);
        bool paid = product != null && ServicesStandIn.paidProducts.Contains(productId);
        if (paid) purchased.Add(productId);
        // Here the result comes back inside Purchase, with no store screen; the plug-in reports it
        // only once the store's purchase flow ends.
        if (OnPurchaseFlowFinishedAction != null) OnPurchaseFlowFinishedAction(new UM_PurchaseResult { isSuccess = paid, product = product });
    }

    // Restores the paid products that are not consumed.
    public void RestorePurchases()
    {
        foreach (UM_InAppProduct p in Products())
        {
            if (!p.IsConsumable && ServicesStandIn.paidProducts.Contains(p.id)) purchased.Add(p.id);
        }
        if (OnPurchasesRestoreFinishedAction != null) OnPurchasesRestoreFinishedAction(new UM_BaseResult { IsSucceeded = ServicesStandIn.paidProducts.Count > 0 });
    }

    // Each line of the store settings: id, consumable (true/false), localized price; # starts a comment.
    List<UM_InAppProduct> Products()
    {
        if (products != null) return products;
        products = new List<UM_InAppProduct>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "StoreProducts.txt")))
        {
            if (line.Trim() == "" || line.StartsWith("#")) continue;
            string[] f = line.Split(',');
            products.Add(new UM_InAppProduct { id = f[0].Trim(), IsConsumable = bool.Parse(f[1].Trim()), LocalizedPrice = f[2].Trim() });
        }
        return products;
    }
}

public class UM_InAppProduct
{
    public string id;
    public bool IsConsumable;
    public string LocalizedPrice;
}

public class UM_BaseResult
{
    public bool IsSucceeded;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}
