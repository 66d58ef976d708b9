namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A grid of circular and radial lines.
    /// </summary>
    public interface IIsmRadialGrid
    {
    }
}
