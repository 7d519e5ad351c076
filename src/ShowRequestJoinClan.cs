/*
 * One pending join request row: ShowInfor stores the JoinClanReq and fills name, cp and avatar,
 * and the accept and reject buttons send its reqId to mApproveJoinClan with true or false, plus an
 * analytics event.
 */
using ABIPlugins;
using Clan;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class ShowRequestJoinClan : MonoBehaviour
{
    [Header("Infor")] public Text name;

    public Text cp;

    public Image avatar;
    public Button btnAccept;
    public Button btnReject;
    private JoinClanReq req;

    void Start()
    {
        btnAccept.onClick.AddListener(Accept);
        btnReject.onClick.AddListener(Reject);
    }

    /// <summary>
    /// Must run before any click, because Accept and Reject read req.reqId.
    /// </summary>
    public void ShowInfor(JoinClanReq joinClanReq)
    {
        req = joinClanReq;
        name.text = joinClanReq.name;
        cp.text = joinClanReq.cp.ToString();

        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, joinClanReq.userId);
    }

    void Reject()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mApproveJoinClan.Request(req.reqId, false, callback, callback);
        Singleton<AnalysticManager>.Instance.HanddlerRequestJoinClan(false);
    }

    void Accept()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mApproveJoinClan.Request(req.reqId, true, callback, callback);
        Singleton<AnalysticManager>.Instance.HanddlerRequestJoinClan(true);
    }

    /// <summary>
    /// The waiting popup always closes; only success hides the row.
    /// </summary>
    void callback(bool result)
    {
        SingletonPopup<UIWating>.Instance.Hide();
        if (result)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// On a failure message the row is still hidden, then the waiting popup shows the text.
    /// </summary>
    void callback(string result)
    {
        gameObject.SetActive(false);
        SingletonPopup<UIWating>.Instance.Hide(result);
    }
}
