/// <summary>
/// Three kinds of recommendation: a ship, a card or a skin.
/// </summary>
public enum TypeRecommend
{
    SHIP,
    CARD,
    SKIN
}
