/*
 * Declares a constant section built from component records that AddComponent creates, listed both
 * as stored and in index order.
 */
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmBuiltUpSection: IIsmConstantSection
	{
		IIsmBuiltUpSectionComponent AddComponent();

		IList<IIsmBuiltUpSectionComponent> Components  { get; }
		IList<IIsmBuiltUpSectionComponent> ComponentsInIndexOrder  { get; }

		void RebuildShape();
	}
}
