namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Kind of a 2D shape; tells which shape interface the object also implements.
    /// </summary>
    public enum IsmShape2DType
    {
        eUndefined = 0,
        eSurface,
        eMultiSurface,
    }
}
