/*
 * Declares a section with one fixed shape. Properties, shape and placement-point lookups each come
 * in plain and mirrored form, and three read-only lists name what uses the section.
 */
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmConstantSection: IIsmSection
	{
		IIsmSectionProperties SectionProperties { get; }
		IIsmSectionProperties MirroredSectionProperties { get; }

		IIsmShape2D Shape { get; }
		IIsmShape2D MirroredShape { get; }

		IIsmPoint2D PlacementPointLocation( IsmSectionPlacementPoint placementPoint);
		IIsmPoint2D MirroredPlacementPointLocation( IsmSectionPlacementPoint placementPoint);

		/// <summary>
		/// These back-reference lists have getters only and cannot be assigned through this
		/// interface.
		/// </summary>
		IList<IIsmBuiltUpSectionComponent> UsedByBuiltUpSectionComponents { get; } 
		IList<IIsmVaryingSectionSegment> UsedByVaryingSectionSegmentsAtStart { get; } 
		IList<IIsmVaryingSectionSegment> UsedByVaryingSectionSegmentsAtEnd { get; } 
	}
}
