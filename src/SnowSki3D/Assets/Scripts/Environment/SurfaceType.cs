/// <summary>
/// Lists the surface materials, numbered implicitly from Snow = 0 to Metal = 4.
/// </summary>
public enum SurfaceType
{
    Snow,
    Wood,
    Cloud,
    Ice,
    Metal
}
