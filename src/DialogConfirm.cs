using System;
using ABIPlugins;
using UnityEngine.UI;

/// <summary>
/// Message box: yes hides it and then runs the action; no only hides it.
/// </summary>
public class DialogConfirm : SingletonPopup<DialogConfirm>
{
    public Text txtTitle;
    public Text txtMessage;
    public Button btnYes;
    public Button btnNo;

    private Action yesAction;

    void Start()
    {
        btnYes.onClick.AddListener(() => Hide(yesAction));
        btnNo.onClick.AddListener(() => Hide());
    }

    public void Show(string message, Action yes = null, string title = null)
    {
        txtTitle.text = title ?? string.Empty;
        txtMessage.text = message;
        yesAction = yes;
        UnityEngine.Debug.Log("[Dialog] " + message);
        Show();
    }
}
