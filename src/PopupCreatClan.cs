using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clan creation popup; keeps the avatar chosen in PopupChooseAvatar.
/// </summary>
public class PopupCreatClan : PopupClan
{
    public Image imgAvatar;
    public List<Sprite> listAvatarBasic;
    public List<Sprite> listAvatarPremium;

    public int idAvatar;
    public int typeAvatar;

    /// <summary>
    /// type 0 picks from the basic list, 1 from the premium list.
    /// </summary>
    public void ChangeAvatar(int id, int type)
    {
        idAvatar = id;
        typeAvatar = type;
        imgAvatar.sprite = type == 0 ? listAvatarBasic[id] : listAvatarPremium[id];
    }
}
