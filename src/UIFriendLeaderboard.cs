/*
 * Fills the profile card from the given user, avatar, friend flag and ranks, then opens it through
 * the popup's own Show.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's profile card: name, avatar and ranks.
/// </summary>
public class UIFriendLeaderboard : SingletonPopup<UIFriendLeaderboard>
{
    public Text txtName;
    public Image imgAvatar;
    public Text txtRankGlobal;
    public Text txtRankCountry;
    public GameObject friendMark;

    public void Show(User user, Sprite avatar, bool isFriend, int rankGlobal, int rankCountry)
    {
        txtName.text = user.name;
        imgAvatar.sprite = avatar;
        friendMark.SetActive(isFriend);
        txtRankGlobal.text = rankGlobal.ToString();
        txtRankCountry.text = rankCountry.ToString();
        // The five-argument overload doesn't fit, so this resolves to SingletonPopup's Show with
        // defaults, and no hide callback is kept.
        Show();
    }
}
