/// <summary>
/// The store's answer to a purchase.
/// </summary>
public class PurchaseCallBack
{
    public bool success;
    public bool cancel;
}
