/*
 * Declares a 3D circular arc by center, an R/S/T axis frame, radius and angles. Each transform and
 * coordinate conversion returns the arc type, so callers keep the arc-specific members.
 */
namespace Bentley.Structural.Ism.Api_4_0
{   
	public interface IIsmCircularArc3D : IIsmCurve3D
	{
		IIsmPoint3D Center { get; }
		
		IIsmPoint3D RAxis { get; }
		IIsmPoint3D SAxis { get; }
		IIsmPoint3D TAxis { get; }

		double Radius { get; }
		double StartAngle { get; }						// Relative to RAxis
		double SweepAngle { get; }

		IIsmCircularArc3D Offset( IIsmPoint3D distance );
		IIsmCircularArc3D Scaled( double scaleFactor );
		IIsmCircularArc3D Reversed();

		IIsmCircularArc3D InLocalCoordinates( IIsmCoordinateSystem3D coordinateSystem );
		IIsmCircularArc3D InGlobalCoordinates( IIsmCoordinateSystem3D coordinateSystem );

    IIsmCircularArc3D Normalized();
	}
}
