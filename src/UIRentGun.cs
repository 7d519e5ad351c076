/*
 * A popup that rents out, for crystals and for one hour or one day, the ship named by
 * Rentmanager's current rent entry. Start uses the entry's 1-based id to pick the avatar and name
 * from _full_rentpack, and puts its two prices on the labels. Rent1h and Rent1d set the price to
 * charge and pass the duration in seconds to Button_Rent. Button_Rent either asks for
 * confirmation, spends the crystals and calls Rentmanager.Action_Rent, or offers the in-app store
 * when crystals are short.
 */
using ABIPlugins;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIRentGun : SingletonPopup<UIRentGun> {

    public Full_RentPack[] _full_rentpack;
    public Button _btnClose;
    public Image _avatar;
    public Text _price1;
    public Text _price2;
    public Text _name;

    private int _crystal_rent_1h;
    private int _crystal_rent_1d;

    /// <summary>
    /// Button_Rent and its confirm callback read this field, so it must be set before Button_Rent
    /// is called. The callback reads it when Yes is pressed, not when the dialog opens.
    /// </summary>
    private int _current_crystal_rent;

    private int id;

    void Start ()
    {
        _btnClose.onClick.AddListener(() =>
        {
            Hide();
        });

        id = Rentmanager.instance._current_minirent._id;

        _avatar.sprite = _full_rentpack[id-1]._avatar;

        _name.text = _full_rentpack[id-1]._name;

        _crystal_rent_1d = Rentmanager.instance._current_minirent._price2;
        _price2.text = _crystal_rent_1d.ToString();
        _crystal_rent_1h = Rentmanager.instance._current_minirent._price1;
        _price1.text = _crystal_rent_1h.ToString();
    }

    public void Show()
    {
        Show(null, true, null);
    }

    public void Rent1h()
    {
        _current_crystal_rent = _crystal_rent_1h;

        // 3600 seconds is one hour; Rent1d passes 86400, which is 24 hours.
        Button_Rent(3600);
    }
    public void Rent1d()
    {
        _current_crystal_rent = _crystal_rent_1d;
        Button_Rent(86400);
    }

    public void Button_Rent(int time)
    {
        if (Singleton<GoldInapp>.Instance.CheckCrystal(_current_crystal_rent))
        {
                       ShowDialog("Are you sure you want to Rent this spaceship ?", () =>
            {
                Singleton<GoldInapp>.Instance.UpdateCrystal(-_current_crystal_rent, SpendCrystal.Rent);

                Rentmanager.instance.Action_Rent(time);

                Firebase.Analytics.FirebaseAnalytics.LogEvent("RentGun", "parameter", 0);
                Hide(() =>
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_success));
                });
            });
        }
        else
        {
            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
            {
                InApp();
            });
        }
    }

    public void ShowDialog(string mes, System.Action YesAction)
    {
        ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(mes, YesAction);
    }

    public void InApp()
    {
        ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(IapStatus.InApp);
    }
}
