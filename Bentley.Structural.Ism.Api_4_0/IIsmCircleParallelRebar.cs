/*
 * Declares parallel rebar described by a nullable diameter and bar count.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCircleParallelRebar: IIsmParallelRebar
	{
		double? Diameter  { get; set; }
		int? BarCount  { get; set; }
	}
}
