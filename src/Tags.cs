/// <summary>
/// Tag names shared by the scene setup and the scripts: the player and units.
/// </summary>
public static class Tags
{
    public const string player = "Player";
    public const string Unit = "Unit";
}
