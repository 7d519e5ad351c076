// Stand-in for store billing: there is no store here. Prices are unknown (null) and every purchase
// answers unpaid; only a test's own call may set a price or the answer to the next purchase.
using System;
using System.Collections.Generic;

public class InAppManager : Singleton<InAppManager>
{
    private readonly Dictionary<string, string> storePrices = new Dictionary<string, string>();
    private PurchaseCallBack nextAnswer;

    public string GetPrice(string sku)
    {
        string price;
        return storePrices.TryGetValue(sku, out price) ? price : null;
    }

    public void PurchaseProduct(string sku, int numPack, IapStatus status, Action<PurchaseCallBack> callback, bool showWaiting)
    {
        PurchaseCallBack answer = nextAnswer ?? new PurchaseCallBack { success = false, cancel = false };
        nextAnswer = null;
        UnityEngine.Debug.Log("[Billing] " + sku + " paid: " + answer.success + ", cancelled: " + answer.cancel);
        callback(answer);
    }

    internal void SetPriceForTest(string sku, string price)
    {
        storePrices[sku] = price;
    }

    internal void AnswerNextPurchaseForTest(bool success, bool cancel)
    {
        nextAnswer = new PurchaseCallBack { success = success, cancel = cancel };
    }
}
