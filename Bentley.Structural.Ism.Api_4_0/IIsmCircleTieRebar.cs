/*
 * Declares perpendicular tie rebar described by one nullable diameter.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCircleTieRebar : IIsmPerpendicularRebar
	{
		double? Diameter  { get; set; }
	}
}
