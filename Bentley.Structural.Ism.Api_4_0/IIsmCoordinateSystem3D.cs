/*
 * Declares a positioned 3D frame made of an origin and an axis orientation, with conversions
 * between global and local values. Points have separate Coordinates and Vector conversions. Each
 * curve kind has its own Coordinates overload, so the result keeps the input's type.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
    public interface IIsmCoordinateSystem3D : IIsmGeometric3D
    {
        IIsmAxesOrientation3D Axes { get; }

        IIsmPoint3D Origin { get; }

        IIsmPoint3D RAxis { get; }

        IIsmPoint3D SAxis { get; }

        IIsmPoint3D TAxis { get; }

        /// <summary>
        /// The overload is picked by the argument's compile-time type, so an arc held in an
        /// IIsmCurve3D variable goes to the IIsmCurve3D overload and comes back as IIsmCurve3D, not
        /// as IIsmCircularArc3D.
        /// </summary>
        IIsmPoint3D ToLocalCoordinates( IIsmPoint3D globalValue);

        IIsmPoint3D ToGlobalCoordinates( IIsmPoint3D localValue);

        IIsmPoint3D ToLocalVector( IIsmPoint3D globalValue);

        IIsmPoint3D ToGlobalVector( IIsmPoint3D localValue);

        IIsmCurve3D ToLocalCoordinates( IIsmCurve3D globalValue);

        IIsmCurve3D ToGlobalCoordinates( IIsmCurve3D localValue);

        IIsmLineSegment3D ToLocalCoordinates( IIsmLineSegment3D globalValue);

        IIsmLineSegment3D ToGlobalCoordinates( IIsmLineSegment3D localValue);

        IIsmCircularArc3D ToLocalCoordinates( IIsmCircularArc3D globalValue);

        IIsmCircularArc3D ToGlobalCoordinates( IIsmCircularArc3D localValue);

        IIsmPolyline3D ToLocalCoordinates( IIsmPolyline3D globalValue);

        IIsmPolyline3D ToGlobalCoordinates( IIsmPolyline3D localValue);

        IIsmCurveChain3D ToLocalCoordinates( IIsmCurveChain3D globalValue);

        IIsmCurveChain3D ToGlobalCoordinates( IIsmCurveChain3D localValue);

        IIsmCoordinateSystem3D InLocalCoordinates( IIsmCoordinateSystem3D coordinateSystem);

        IIsmCoordinateSystem3D InGlobalCoordinates( IIsmCoordinateSystem3D coordinateSystem);

        /// <summary>
        /// Returns a new frame value; the system itself exposes only getters.
        /// </summary>
        IIsmCoordinateSystem3D Inverted();

        /// <summary>
        /// Takes both a proportional and an absolute tolerance, unlike
        /// IIsmAxesOrientation3D.Equals, which takes a single one.
        /// </summary>
        bool Equals( IIsmCoordinateSystem3D other,double proportionalTolerance,double absoluteTolerance );

    }
}
