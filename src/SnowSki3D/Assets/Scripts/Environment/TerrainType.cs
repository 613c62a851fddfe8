/// <summary>
/// Distinguishes terrain kinds, explicitly numbered Terrain = 1 and Cave = 2, so
/// default(TerrainType), which is 0, names neither.
/// </summary>
public enum TerrainType
{
    Terrain = 1,

    Cave = 2
}
