/// <summary>
/// Lists the terrain layers, numbered implicitly from Game = 0 to Background2 = 3.
/// </summary>
public enum TerrainLayer
{
    Game,
    Foreground1,
    Background1,
    Background2
}
