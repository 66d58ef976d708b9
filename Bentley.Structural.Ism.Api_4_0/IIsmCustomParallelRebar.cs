/*
 * Declares parallel rebar whose bars sit at freely listed 2D positions.
 */
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCustomParallelRebar : IIsmParallelRebar
	{
		IList<IIsmPoint2D> BarPositions { get; set; }
	}
}
