/*
 * Fills one clan member row with avatar, name, points, gold, rank, leader badge and last-active
 * time, and lets the leader kick or transfer leadership. ShowUi must run first, because it stores
 * the MemberInfo whose userId the avatar click, Kich and Comission send. Start wires the kick and
 * transfer buttons through a confirmation dialog, and the avatar to a profile request that opens
 * UIFriendLeaderboard on success. A successful kick hides the row; a successful transfer backs out
 * and calls InitClan; failures close the waiting popup with the server's text.
 */
using System;
using ABIPlugins;
using AbiClientLib.Message.Impl;
using Clan;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class ShowMemberInfor : MonoBehaviour
{
    public Image avatar;
    public Text name;
    public Text point;
    public Text gold;
    public Text top;

    public Image leader;

    public Button kich;
    public Button tranfer;

    private Button btnAvatar;
    public Text timeLastActive;
    public Image stateUser;
    private MemberInfo member;
    private void Start()
    {
        if (kich != null)
        {
            // The dialog runs Kich only on confirmation; kich and tranfer may be absent on rows
            // without actions.
            kich.onClick.AddListener(() => SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt122"), Kich));
        }

        if (tranfer != null)
        {
            tranfer.onClick.AddListener(() => SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt123"), Comission));
        }

        // The avatar image must carry a Button component.
        avatar.gameObject.GetComponent<Button>().onClick.AddListener(ClicKAvatar);


    }

    public void ClicKAvatar()
    {
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mProfileBehaviour.RequestData(member.userId, CallbackClickAvatar, CallbackClickAvatar);
    }

    private void CallbackClickAvatar(GetUserScoreResponse result)
    {
        User user = Singleton<DungRequestBehaviour>.Instance.ConvertToUser(result.user);
        // The leaderboard popup opens only once the waiting popup has closed, through its
        // callback.
        SingletonPopup<UIWating>.Instance.Hide(() =>
        {

            SingletonPopup<UIFriendLeaderboard>.Instance.Show(user, avatar.sprite, false, result.rankGlobal, result.rankCountry);
        });
    }
    private void CallbackClickAvatar(bool result)
    {
        SingletonPopup<UIWating>.Instance.Hide();
    }

    public void ShowUi(MemberInfo memberInfor, int _top)
    {
        if (timeLastActive != null)
        {
            // An actTime of 0 hides the label, and stateUser keeps its previous colour.
            if (memberInfor.actTime != 0)
            {
                DateTime actTime = ItemManager.ConvertTimestampToUTCtime(memberInfor.actTime);
                // Age is measured against TimeGoogle. With 26 hours, TotalDays is about 1.08, so
                // the days text shows 1 and the dot is grey; with 45 minutes it shows 45 and
                // green; under a minute it uses clan_txt87, also green.
                TimeSpan offSet = Singleton<TimeFromToGoogle>.Instance.TimeGoogle() - actTime;
                if (offSet.TotalDays >= 1)
                {
                    timeLastActive.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt124", (int) offSet.TotalDays);
                    stateUser.color = Color.gray;
                }
                else if (offSet.TotalHours >= 1)
                {
                    timeLastActive.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt125", (int) offSet.TotalHours);
                    stateUser.color = Color.gray;
                }
                else if (offSet.TotalMinutes >= 1)
                {
                    timeLastActive.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt126", (int) offSet.TotalMinutes);
                    stateUser.color = Color.green;
                }
                else
                {
                    timeLastActive.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt87");
                    stateUser.color = Color.green;
                }
                timeLastActive.gameObject.SetActive(true);
            }
            else
            {
                timeLastActive.gameObject.SetActive(false);
            }
        }
        member = memberInfor;
        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, memberInfor.userId);
        name.text = memberInfor.name;
        point.text = member.point.ToString("N0");
        gold.text = member.gold.ToString("N0");
        if (top != null)
        {
            // _top is zero-based, so index 0 shows as 1.
            top.text = (_top+1).ToString();
        }

        if (GAMESTATE.idLeader == member.userId)
        {
            leader.gameObject.SetActive(true);
        }
        else
        {
            leader.gameObject.SetActive(false);
        }
        // kich is toggled inside this check, so any row with tranfer must also have kich. Both
        // show only when the viewer is the leader and the row is someone else.
        if (tranfer != null)
        {
            if (GAMESTATE.user_id == GAMESTATE.idLeader)
            {
                if (memberInfor.userId != GAMESTATE.user_id)
                {
                    tranfer.gameObject.SetActive(true);
                    kich.gameObject.SetActive(true);
                }
                else
                {
                    tranfer.gameObject.SetActive(false);
                    kich.gameObject.SetActive(false);
                }
            }
            else
            {
                tranfer.gameObject.SetActive(false);
                kich.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Builds a picture path, for example ID "42" with width 50 and type "square" gives
    /// "/42/picture?g&amp;width=50&amp;type=square"; with no options it returns "/42/picture".
    /// </summary>
    public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {
        string resource = String.Format("/{0}/picture", facebookID);
        string query = width != null ? "&width=" + width.ToString() : string.Empty;
        query += height != null ? "&height=" + height.ToString() : string.Empty;
        query += type != null ? "&type=" + type : string.Empty;
        query += (onlyURL) ? "&redirect=false" : string.Empty;
        // Each option starts with "&", so the query joins after "?g".
        if (query != string.Empty) resource= resource + ("?g" + query) ;
        return resource ;
    }

    public void Kich()
    {
        Debug.Log("kich Action");
        SingletonPopup<UIWating>.Instance.Show();
        // Uses the member stored by ShowUi; a false result leaves the row visible.
        DungRequestBehaviour.mKichMember.Request(member.userId, CallbackKich, Callback);
    }

    public void Comission()
    {
        Debug.Log("Comission Action");
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mRelinquishLeader.Request(member.userId, CallbackComission, Callback);
    }

    void CallbackKich(bool result)
    {
        Debug.Log("Kich Call BACk" + result);
        if (result)
        {
            SingletonPopup<UIWating>.Instance.Hide(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_success"));
            Singleton<AnalysticManager>.Instance.KichUserClan();
            gameObject.SetActive(false);
        }
    }

    void CallbackComission(bool result)
    {
        Debug.Log("Comission Call BACk" + result);
        if (result)
        {
            // On success the view backs out first, then the clan data is reloaded through
            // InitClan.
            Singleton<ClanHomeManager>.Instance.BackAction();
            SingletonPopup<UIWating>.Instance.Hide(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_success"));
            Singleton<AnalysticManager>.Instance.TranferLeaderClan();
            Singleton<DungRequestBehaviour>.Instance.InitClan();
        }
    }

    void Callback(string result)
    {
        SingletonPopup<UIWating>.Instance.Hide(result);
    }
}
