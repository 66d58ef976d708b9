namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A point or vector in the plane.
    /// </summary>
    public interface IIsmPoint2D
    {
        double X { get; }

        double Y { get; }

        /// <summary>
        /// Scalar product of the two vectors.
        /// </summary>
        double DotProduct(IIsmPoint2D other);
    }
}
