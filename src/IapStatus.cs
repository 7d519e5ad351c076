/// <summary>
/// Why the crystal shop or a purchase was opened.
/// </summary>
public enum IapStatus
{
    InApp,
    StartPack
}
