/*
 * Lets the player pick a clan avatar from a basic page and a premium page, then hands the choice
 * to whichever create or edit clan popup is active. Show seeds the selected index and type, marks
 * the matching tick, wires every button and registers the popup through PopupClan.Show. Button
 * clicks go to ActionChooseAvatar, which stores index and type (0 basic, otherwise premium) and
 * moves the tick. Select passes the stored pair on and calls ClanHomeManager's BackAction.
 */
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class PopupChooseAvatar : PopupClan
{
    public GameObject bgPremium;
    public GameObject basicAvatar;
    public GameObject premiumAvatar;
    public GameObject feeEditBasic;

    public GameObject avatarCost;
    public GameObject avatarCost2;
    public PopupCreatClan creatClan;
    public PopupEditClan editClan;

    /// <summary>
    /// Together with typeAvatar, the pair Select sends; set by Show and overwritten by each button
    /// click.
    /// </summary>
    private int idAvatar;
    public List<Button> btnChooserAvatar = new List<Button>();
    public List<GameObject> isChoose = new List<GameObject>();
    private int typeAvatar;

    public List<Button> btnChooserAvatarPremium = new List<Button>();
    public List<GameObject> isChoosePremium = new List<GameObject>();

    /// <summary>
    /// Toggles between the basic and premium pages; it changes only the page, not the selected
    /// avatar or its type.
    /// </summary>
    public void Next()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (basicAvatar.activeSelf)
        {
            basicAvatar.SetActive(false);
            premiumAvatar.SetActive(true);
            bgPremium.SetActive(true);
        }
        else
        {
            basicAvatar.SetActive(true);
            premiumAvatar.SetActive(false);
            bgPremium.SetActive(false);
        }
    }

    public void Show(int currentAvatar, int currentType)
    {
        idAvatar = currentAvatar;
        typeAvatar = currentType;
        // The tick loops compare the index only, so a currentAvatar outside the list leaves every
        // tick off.
        int cout = isChoose.Count;
        int cout2 = isChoosePremium.Count;
        if (currentType == 0)
        {
            basicAvatar.SetActive(true);
            premiumAvatar.SetActive(false);
            for (int i = 0; i < cout; i++)
            {
                if (i == currentAvatar)
                {
                    isChoose[i].SetActive(true);
                }
                else
                {
                    isChoose[i].SetActive(false);
                }
            }
        }
        else
        {
            basicAvatar.SetActive(false);
            premiumAvatar.SetActive(true);
            for (int i = 0; i < cout2; i++)
            {
                if (i == currentAvatar)
                {
                    isChoosePremium[i].SetActive(true);
                }
                else
                {
                    isChoosePremium[i].SetActive(false);
                }
            }
        }

        // The edit fee marker shows only when clanInfo exists and has a nonzero clanId.
        if (GAMESTATE.clanInfo == null || GAMESTATE.clanInfo.clanId == 0)
        {
            feeEditBasic.SetActive(false);
        }
        else
        {
            feeEditBasic.SetActive(true);
        }

        // Both button lists are indexed up to isChoose.Count, so each must hold at least that many
        // buttons.
        for (int i = 0; i < cout; i++)
        {
            // A per-iteration copy is needed because a C# for loop shares i across iterations;
            // capturing i directly would make every button report the final count.
            int avatar = i;

            // Clearing first stops repeated Show calls from stacking listeners, which would fire
            // ActionChooseAvatar several times per click.
            btnChooserAvatar[i].onClick.RemoveAllListeners();
            btnChooserAvatar[i].onClick.AddListener(() => ActionChooseAvatar(avatar, 0));

            btnChooserAvatarPremium[i].onClick.RemoveAllListeners();
            btnChooserAvatarPremium[i].onClick.AddListener(() => ActionChooseAvatar(avatar, 1));
        }
        // GetInt returns 0 when Vip is unset; at 10 or more both cost markers are hidden, and
        // nothing here shows them again.
        if (PlayerPrefs.GetInt("Vip") >= 10)
        {
            avatarCost.SetActive(false);
            avatarCost2.SetActive(false);
        }
        base.Show();
    }

    /// <summary>
    /// Keeps the chosen index and its type, which Select sends whichever page is showing.
    /// </summary>
    public void ActionChooseAvatar(int avatar, int typeAvatar)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        idAvatar = avatar;
        this.typeAvatar = typeAvatar;
        Debug.Log(avatar);
        int cout = isChoose.Count;
        if (typeAvatar == 0)
        {
            for (int i = 0; i < cout; i++)
            {
                if (i == avatar)
                {
                    isChoose[i].SetActive(true);
                }
                else
                {
                    isChoose[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < cout; i++)
            {
                if (i == avatar)
                {
                    isChoosePremium[i].SetActive(true);
                }
                else
                {
                    isChoosePremium[i].SetActive(false);
                }
            }
        }
    }

    public void Select()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // The two checks are independent: if both popups were active, both would receive the
        // choice and BackAction would run twice.
        if (creatClan.gameObject.activeInHierarchy)
        {
            creatClan.ChangeAvatar(idAvatar, typeAvatar);
            Singleton<ClanHomeManager>.Instance.BackAction();
        }

        if (editClan.gameObject.activeInHierarchy)
        {
            editClan.ChangeAvatar(idAvatar, typeAvatar);
            Singleton<ClanHomeManager>.Instance.BackAction();
        }
    }
}
