/// <summary>
/// Keys of the strings file that the screens name directly.
/// </summary>
public enum LocalizationKey
{
    txt_success,
    msg_not_enough_crystal,
    msg_lets_try_play,
    btn_multiplayer,
    title_tournament,
    title_event,
    title_clan,
    btn_bossworld,
    msg_payment_fail,
    btn_try_now,
    msg_recommend_for_this_level
}
