namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A shape made of several separate surfaces.
    /// </summary>
    public interface IIsmMultiSurface2D : IIsmShape2D
    {
        int SurfaceCount { get; }

        /// <summary>
        /// Surfaces number from zero below SurfaceCount.
        /// </summary>
        IIsmSurface2D Surface(int index);
    }
}
