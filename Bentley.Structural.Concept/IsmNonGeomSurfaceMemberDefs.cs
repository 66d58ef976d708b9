/*
 * Defines data holders for slab and wall surface members. A shared base keeps thickness, offset,
 * placement surface, R-axis orientation and concrete name. The slab-region layer adds a 2D
 * boundary polyline and its elevation, and slabs also carry arrays of modifier regions and
 * openings. Slabs, modifiers and walls are built through static New methods that forward their
 * arguments to a constructor. Openings are built by filling a fresh object field by field. All
 * fields stay public and can change after creation.
 */
using System;
using Bentley.Structural.Ism.Api_4_0;

class IsmNonGeomSurfaceMemberRegionDef
{
	public string m_testName;
	public double m_thickness;
	public double m_offset;
	public IsmPlacementSurface m_PlacementSurface;
	public IIsmPoint3D m_RAxisOrientation;
	public string m_concreteName;
	/// <summary>
	/// Copies each argument into its field without checks, so null references and negative or zero
	/// numbers are kept as given.
	/// </summary>
	protected IsmNonGeomSurfaceMemberRegionDef( string testName, double thickness, double offset, IsmPlacementSurface PlacementSurface, IIsmPoint3D RAxisOrientation, string concreteName )
	{
		m_testName = testName;
		m_thickness = thickness;
		m_offset = offset;
		m_PlacementSurface = PlacementSurface;
		m_RAxisOrientation = RAxisOrientation;
		m_concreteName = concreteName;
	}
	/// <summary>
	/// new double() yields 0.0, so thickness and offset start at zero, while the name, orientation
	/// and concrete name start null.
	/// </summary>
	protected IsmNonGeomSurfaceMemberRegionDef()
	{
		m_testName = null;
		m_thickness = new double();
		m_offset = new double();
		m_PlacementSurface = new IsmPlacementSurface();
		m_RAxisOrientation = null;
		m_concreteName = null;
	}
}

class IsmSlabRegionDef : IsmNonGeomSurfaceMemberRegionDef
{
	public IIsmPolyline2D m_BoundaryXY;
	public double m_boundaryElevation;
	/// <summary>
	/// The shared values go to the base constructor first, and only then are the boundary polyline
	/// and its elevation stored.
	/// </summary>
	protected IsmSlabRegionDef( string testName, IIsmPolyline2D BoundaryXY, double boundaryElevation, double thickness, double offset, IsmPlacementSurface PlacementSurface, IIsmPoint3D RAxisOrientation, string concreteName )
		: base(testName, thickness, offset, PlacementSurface, RAxisOrientation, concreteName)
	{
		m_BoundaryXY = BoundaryXY;
		m_boundaryElevation = boundaryElevation;
	}
	/// <summary>
	/// The parameterless base constructor runs implicitly before this body, so inherited fields
	/// also get their defaults.
	/// </summary>
	protected IsmSlabRegionDef()
	{
		m_BoundaryXY = null;
		m_boundaryElevation = new double();
	}
}

partial class IsmSlabModifierDef : IsmSlabRegionDef
{
	public Int32 m_ModificationPriority;
	/// <summary>
	/// Passes every argument, including the priority, unchanged to the constructor, with no
	/// validation of its own.
	/// </summary>
	public static IsmSlabModifierDef New( string testName, IIsmPolyline2D BoundaryXY, double boundaryElevation, double thickness, double offset, IsmPlacementSurface PlacementSurface, IIsmPoint3D RAxisOrientation, string concreteName, Int32 modificationPriority )
	{
		return new IsmSlabModifierDef( testName, BoundaryXY, boundaryElevation, thickness, offset, PlacementSurface, RAxisOrientation, concreteName, modificationPriority );
	}
}

class IsmSlabOpeningDef
{
	public string m_testName;
	public IIsmPolyline2D m_BoundaryXY;
	public double m_boundaryElevation;
	/// <summary>
	/// Builds the object with the default constructor and assigns the three fields afterwards; the
	/// polyline reference is stored as given, so later changes to that object show here.
	/// </summary>
	public static IsmSlabOpeningDef New( string testName, IIsmPolyline2D BoundaryXY, double boundaryElevation )
	{
		IsmSlabOpeningDef result = new IsmSlabOpeningDef();
		result.m_testName = testName;
		result.m_BoundaryXY = BoundaryXY;
		result.m_boundaryElevation = boundaryElevation;
		return result;
	}
}

partial class IsmSlabDef : IsmSlabRegionDef
{
	public IsmSlabModifierDef[] m_modifiers;
	public IsmSlabOpeningDef[] m_openings;
	/// <summary>
	/// Passes the modifier and opening arrays to the constructor along with the region values.
	/// </summary>
	public static IsmSlabDef New( string testName, IIsmPolyline2D BoundaryXY, double boundaryElevation, double thickness, double offset, IsmPlacementSurface PlacementSurface, IIsmPoint3D RAxisOrientation, string concreteName, IsmSlabModifierDef[] modifiers, IsmSlabOpeningDef[] openings )
	{
		return new IsmSlabDef( testName, BoundaryXY, boundaryElevation, thickness, offset, PlacementSurface, RAxisOrientation, concreteName, modifiers, openings );
	}
}

class IsmWallDef : IsmNonGeomSurfaceMemberRegionDef
{
	public IIsmLineSegment2D m_lineXY;
	public double m_heightBelow;
	public double m_heightAbove;
	public IsmWallDef( string testName, IIsmPolyline2D BoundaryXY, double boundaryElevation, double thickness, double offset, IsmPlacementSurface PlacementSurface, IIsmPoint3D RAxisOrientation, string concreteName, IsmSlabModifierDef[] modifiers, IsmSlabOpeningDef[] openings ) : base( testName, thickness, offset, PlacementSurface, RAxisOrientation, concreteName )
	{
	}
	/// <summary>
	/// Leaves the base fields at their defaults, and the line and both heights keep C# field
	/// defaults of null and 0.0.
	/// </summary>
	public IsmWallDef()
	{
	}
	public static IsmWallDef New( string testName, IIsmPolyline2D BoundaryXY, double boundaryElevation, double thickness, double offset, IsmPlacementSurface PlacementSurface, IIsmPoint3D RAxisOrientation, string concreteName, IsmSlabModifierDef[] modifiers, IsmSlabOpeningDef[] openings )
	{
		return new IsmWallDef( testName, BoundaryXY, boundaryElevation, thickness, offset, PlacementSurface, RAxisOrientation, concreteName, modifiers, openings );
	}
}
