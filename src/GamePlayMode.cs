/// <summary>
/// Type of an ItemManager field that nothing reads yet.
/// </summary>
public enum GamePlayMode
{
}
