/*
 * Declares one part of a built-up section: a read-only index and owner, plus optional placement,
 * rotation, mirroring and offset, and the section it uses.
 */
using System;

namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmBuiltUpSectionComponent: IIsmSubObject
	{
		int Index { get; }

		IIsmBuiltUpSection BuiltUpSection  { get; }
		IsmSectionPlacementPoint? PlacementPoint  { get; set; }
		double? Rotation  { get; set; }
		bool? MirrorShapeAboutYAxis  { get; set; }			// Mirror shape x-coords about Y axis before translating...
		IIsmPoint2D Offset  { get; set; }
		IIsmConstantSection Section  { get; set; }

	}
}
