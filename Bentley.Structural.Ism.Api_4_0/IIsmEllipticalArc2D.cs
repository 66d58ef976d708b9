/*
 * Declares a 2D elliptical arc by center, two axis radii, start angle and sweep angle; its
 * transforms return the elliptical arc type rather than IIsmCurve2D.
 */
namespace Bentley.Structural.Ism.Api_4_0
{   
	public interface IIsmEllipticalArc2D : IIsmCurve2D
	{
		IIsmPoint2D Center { get; }
		double XAxisRadius { get; }
		double YAxisRadius { get; }
		double StartAngle { get; }						// Relative to X axis
		double SweepAngle { get; }

		IIsmEllipticalArc2D Offset( IIsmPoint2D distance );
		IIsmEllipticalArc2D RotatedAbout(IIsmPoint2D center, double angle);
		IIsmEllipticalArc2D Rotated(double angle);
		IIsmEllipticalArc2D MirroredAboutYAxis();
  }
}
