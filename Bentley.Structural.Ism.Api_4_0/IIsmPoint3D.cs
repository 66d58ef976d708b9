namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A point or vector in space. The arithmetic methods return new points and leave this one unchanged.
    /// </summary>
    public interface IIsmPoint3D
    {
        double X { get; }

        double Y { get; }

        double Z { get; }

        IIsmPoint3D Plus(IIsmPoint3D other);

        IIsmPoint3D Minus(IIsmPoint3D other);

        /// <summary>
        /// Scales the vector by the factor.
        /// </summary>
        IIsmPoint3D Times(double factor);

        double DotProduct(IIsmPoint3D other);

        IIsmPoint3D CrossProduct(IIsmPoint3D other);

        /// <summary>
        /// Length of the vector.
        /// </summary>
        double Magnitude();

        /// <summary>
        /// The vector scaled to length 1; a zero vector cannot be scaled.
        /// </summary>
        IIsmPoint3D UnitVector();
    }
}
