namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Base of the 2D geometry: curves and segments in a plane.
    /// </summary>
    public interface IIsmGeometric2D : IIsmGeometric
    {
    }
}
