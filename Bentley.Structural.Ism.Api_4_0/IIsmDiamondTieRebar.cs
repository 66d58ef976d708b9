/*
 * Declares perpendicular tie rebar sized by a nullable depth and width.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmDiamondTieRebar : IIsmPerpendicularRebar
	{
		double? Depth { get; set; }
		double? Width { get; set; }
	}
}
