/*
 * Logs analytics events to Firebase, each with at most one parameter, and sets the day_total_play
 * user property.
 */
using Firebase.Analytics;

/// <summary>
/// Sends the game's analytics events and user properties.
/// </summary>
public class AnalysticManager : Singleton<AnalysticManager>
{
    public void HanddlerRequestJoinClan(bool accept)
    {
        // The accept flag travels as the integer 1 or 0.
        FirebaseAnalytics.LogEvent("clan_request_join", "accept", accept ? 1 : 0);
    }

    public void ExchangeRewardClan(int tier)
    {
        FirebaseAnalytics.LogEvent("clan_point_reward", "tier", tier);
    }

    public void KichUserClan()
    {
        FirebaseAnalytics.LogEvent("clan_kick_member");
    }

    public void TranferLeaderClan()
    {
        FirebaseAnalytics.LogEvent("clan_transfer_leader");
    }

    public void PopupShow(string sku)
    {
        FirebaseAnalytics.LogEvent("popup_show", "sku", sku);
    }

    public void CollectNormalChest(CollectChest from)
    {
        // The source is sent by its enum member name.
        FirebaseAnalytics.LogEvent("collect_normal_chest", "from", from.ToString());
    }

    public void CollectEpicChest(CollectChest from)
    {
        FirebaseAnalytics.LogEvent("collect_epic_chest", "from", from.ToString());
    }

    public void SetDayTotalPlayPropertie(int days)
    {
        // User properties take strings, so the day count is sent as text.
        FirebaseAnalytics.SetUserProperty("day_total_play", days.ToString());
    }
}
