/*
 * Declares a material that lists the curve members using it.
 */
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCurveMemberMaterial : IIsmMaterial
	{
		IList<IIsmCurveMember> UsedByCurveMembers { get; }
	}
}
