/*
 * Declares surface rebar laid out inside a 3D boundary curve, with an optional cover and openings
 * flag, a copy taking three axis tolerances, and a boundary reversal.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmAreaSurfaceRebar : IIsmSurfaceRebar, IIsmRebar, IIsmSubObject, IIsmObject, IIsmPropertyHolder
	{
		IIsmCurve3D LayoutBoundary { get; set; }
		double? EndAndSideCover { get; set; }
		bool? ConsiderMemberOpenings { get; set; }
		bool CopyShadowLayoutBoundary( double rTolerance, double sTolerance, double tTolerance );
   
    
    void ReverseLayoutBoundary();
  }
}
