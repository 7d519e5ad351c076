using System;
using ABIPlugins;

/// <summary>
/// The wait popup shown while a server request runs.
/// </summary>
public class UIWating : SingletonPopup<UIWating>
{
    /// <summary>
    /// Hides, then shows a non-empty message in DialogConfirm.
    /// </summary>
    public void Hide(string message, Action onHidden = null, string title = null)
    {
        Hide(onHidden);
        if (!string.IsNullOrEmpty(message))
        {
            SingletonPopup<DialogConfirm>.Instance.Show(message, null, title);
        }
    }
}
