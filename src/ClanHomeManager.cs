using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clan home screen: loads the player's clan and steps back through the open clan popups.
/// </summary>
public class ClanHomeManager : Singleton<ClanHomeManager>
{
    /// <summary>
    /// The open clan popups, newest last.
    /// </summary>
    public static List<GameObject> popup = new List<GameObject>();

    /// <summary>
    /// How many clan point reward tiers the player has claimed.
    /// </summary>
    public static int checkClaimAccum;

    void Awake()
    {
        popup.Clear();
        Singleton<DungRequestBehaviour>.Instance.InitClan();
        DungRequestBehaviour.mCheckClaimAccum.Request(result => checkClaimAccum = result < 0 ? 0 : result);
    }

    /// <summary>
    /// Closes the newest open popup and takes it off the list.
    /// </summary>
    public void BackAction()
    {
        if (popup.Count == 0)
        {
            return;
        }
        GameObject newest = popup[popup.Count - 1];
        popup.RemoveAt(popup.Count - 1);
        PopupClan popupClan = newest.GetComponent<PopupClan>();
        if (popupClan != null)
        {
            popupClan.Hide();
        }
        else
        {
            newest.SetActive(false);
        }
    }
}
