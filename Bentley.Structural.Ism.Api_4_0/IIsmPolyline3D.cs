namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Open or closed chain of straight segments in space.
    /// </summary>
    public interface IIsmPolyline3D : IIsmCurve3D
    {
        int PointCount { get; }

        /// <summary>
        /// Points number from zero below PointCount.
        /// </summary>
        IIsmPoint3D Point(int index);
    }
}
