/*
 * Declares perpendicular rebar given both a 3D bar shape and a planar 2D shape.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCustomPerpendicularRebar : IIsmPerpendicularRebar
	{
		IIsmCurve3D BarShape { get; set; }
		IIsmCurve2D PlanarBarShape { get; set; }	//IGen only!
	}
}
