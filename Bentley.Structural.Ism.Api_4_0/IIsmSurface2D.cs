namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A region of the plane bounded by one outer perimeter.
    /// </summary>
    public interface IIsmSurface2D : IIsmShape2D
    {
        IIsmCurve2D Perimeter { get; }
    }
}
