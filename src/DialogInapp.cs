using ABIPlugins;

/// <summary>
/// The crystal shop, opened for a reason (IapStatus).
/// </summary>
public class DialogInapp : SingletonPopup<DialogInapp>
{
    public void Show(IapStatus status)
    {
        ItemManager.isDialogInappShow = true;
        ItemManager.typeInappShow = (int)status;
        UnityEngine.Debug.Log("[Shop] crystal shop opened: " + status);
        Show();
    }
}
