/*
 * Declares one arc line of a radial grid, with nullable radius and angle limits, read-only
 * effective limits and the resulting 3D arc.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCircularGridLine : IIsmGridLine
	{
	  IIsmCircularArc3D Arc { get; }

	  bool CopyShadowId(double tolerance);

	  double? EffectiveMaximumAngle { get; }

	  double? EffectiveMinimumAngle { get; }

	  IIsmRadialGrid Grid { get; }

	  double? MaximumAngle { get; set; }

	  double? MinimumAngle { get; set; }

	  double? Radius { get; set; }

	}
}
