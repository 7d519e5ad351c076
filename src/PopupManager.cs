using ABIPlugins;
using UnityEngine;

/// <summary>
/// Makes sure the shared popups exist, and outlive scene loads, before a screen needs them.
/// </summary>
public class PopupManager
{
    public static readonly PopupManager Instance = new PopupManager();

    public void Preload()
    {
        Object.DontDestroyOnLoad(SingletonPopup<UIWating>.Instance.gameObject);
        Object.DontDestroyOnLoad(SingletonPopup<DialogConfirm>.Instance.gameObject);
        Object.DontDestroyOnLoad(SingletonPopup<DialogInapp>.Instance.gameObject);
    }
}
