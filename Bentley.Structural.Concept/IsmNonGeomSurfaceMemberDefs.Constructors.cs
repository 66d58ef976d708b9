using System;
using Bentley.Structural.Ism.Api_4_0;

// The constructors of the partial definition classes of IsmNonGeomSurfaceMemberDefs.cs.

partial class IsmSlabModifierDef
{
	public IsmSlabModifierDef( string testName, IIsmPolyline2D BoundaryXY, double boundaryElevation, double thickness, double offset, IsmPlacementSurface PlacementSurface, IIsmPoint3D RAxisOrientation, string concreteName, Int32 modificationPriority )
		: base( testName, BoundaryXY, boundaryElevation, thickness, offset, PlacementSurface, RAxisOrientation, concreteName )
	{
		m_ModificationPriority = modificationPriority;
	}
}

partial class IsmSlabDef
{
	public IsmSlabDef( string testName, IIsmPolyline2D BoundaryXY, double boundaryElevation, double thickness, double offset, IsmPlacementSurface PlacementSurface, IIsmPoint3D RAxisOrientation, string concreteName, IsmSlabModifierDef[] modifiers, IsmSlabOpeningDef[] openings )
		: base( testName, BoundaryXY, boundaryElevation, thickness, offset, PlacementSurface, RAxisOrientation, concreteName )
	{
		m_modifiers = modifiers;
		m_openings = openings;
	}
	/// <summary>
	/// Every field keeps its default; without modifiers and openings, AddSlabFromDef adds none.
	/// </summary>
	public IsmSlabDef()
	{
	}
}
