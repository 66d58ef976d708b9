namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Open or closed chain of straight segments in the plane.
    /// </summary>
    public interface IIsmPolyline2D : IIsmCurve2D
    {
        int PointCount { get; }

        /// <summary>
        /// Points number from zero below PointCount.
        /// </summary>
        IIsmPoint2D Point(int index);
    }
}
