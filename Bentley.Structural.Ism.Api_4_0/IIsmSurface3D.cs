namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// An unbounded surface; a trimmed surface cuts a region out of it.
    /// </summary>
    public interface IIsmSurface3D : IIsmGeometric3D
    {
    }
}
