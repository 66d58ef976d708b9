namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Base of the 3D geometry: points in space, curves, surfaces and axes.
    /// </summary>
    public interface IIsmGeometric3D : IIsmGeometric
    {
    }
}
