/// <summary>
/// Clan edit popup; changes the avatar as the creation popup does.
/// </summary>
public class PopupEditClan : PopupCreatClan
{
}
