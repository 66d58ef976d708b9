/*
 * Declares the common 2D curve: a type tag, endpoints and end directions, length, and sampling by
 * distance or by ratio. It also has rotations, offset and mirroring that return new curves, a
 * polyline approximation, and tolerance-based closed and equality tests.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
    public interface IIsmCurve2D : IIsmGeometric2D
    {
        IsmCurve2DType CurveType { get; }

        IIsmPoint2D StartPoint { get; }

        IIsmPoint2D EndPoint { get; }

        IIsmPoint2D StartDirection { get; }

        IIsmPoint2D EndDirection { get; }

        double Length { get; }

        IIsmPoint2D PointAlongLength( double distance);

        IIsmPoint2D PointAlongRatio( double ratio);

        IIsmPoint2D DirectionAlongLength( double distance);

        IIsmPoint2D DirectionAlongRatio( double ratio);

        /// <summary>
        /// Derived curve types redeclare this and the following transforms with their own return
        /// type.
        /// </summary>
        IIsmCurve2D Offset( IIsmPoint2D distance);

        IIsmCurve2D RotatedAbout( IIsmPoint2D center,  double angle);

        IIsmCurve2D Rotated( double angle);

        IIsmCurve2D MirroredAboutYAxis();

        IIsmPolyline2D ToPolyline( double maxError);

        bool IsClosed( double proportionalTolerance, double absoluteTolerance);

        /// <summary>
        /// Tolerance overload, separate from the inherited object.Equals(object).
        /// </summary>
        bool Equals( IIsmCurve2D other,double proportionalTolerance, double absoluteTolerance );

    }
}
