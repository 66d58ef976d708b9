/*
 * Declares surface rebar laid from a point along a direction vector, with nullable length, stagger
 * and count, a per-axis tolerance copy, and a direction flip.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmConcentratedSurfaceRebar : IIsmSurfaceRebar
	{
		IIsmPoint3D LayoutPoint { get; set; }

		IIsmPoint3D LayoutDirection { get; set; }
		double? BarLength { get; set; }
		double? StaggerLength { get; set; }
		int? BarCount { get; set; }
            
		bool CopyShadowLayoutPoint( double rAxisTolerance, double sAxisTolerance, double tAxisTolerance );
            
		void FlipLayoutDirection();
	}
}
