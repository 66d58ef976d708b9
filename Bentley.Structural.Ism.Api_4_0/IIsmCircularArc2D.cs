/*
 * Declares a 2D circular arc by center, radius, start angle and sweep angle; its transforms return
 * the arc type rather than IIsmCurve2D.
 */
namespace Bentley.Structural.Ism.Api_4_0
{   
	public interface IIsmCircularArc2D : IIsmCurve2D
	{
		IIsmPoint2D Center { get; }
		double Radius { get; }
		double StartAngle { get; }						// Relative to X axis
		double SweepAngle { get; }

		IIsmCircularArc2D Offset(IIsmPoint2D distance);
		IIsmCircularArc2D RotatedAbout(IIsmPoint2D center, double angle);
		IIsmCircularArc2D Rotated(double angle);
		IIsmCircularArc2D MirroredAboutYAxis();

  }
}
