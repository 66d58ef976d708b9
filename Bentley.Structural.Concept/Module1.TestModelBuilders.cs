/*
 * Builds test content in an ISM model: concrete materials, slabs with optional modifiers and
 * openings, beam and column curve members with rectangular or circular parametric sections, and
 * tie and straight rebar on spanning members. Slabs, modifiers and curve members get their
 * concrete by looking its name up in the model's current concretes, so the concrete has to be
 * added before the member that names it. Slab creation runs from AddSlabAt or AddSlabFromDef
 * through ApplyRegionDef, then AddSlabModifiers and AddSlabOpenings. Update and removal helpers
 * find existing concretes by name.
 */
using System.Collections.Generic;
using Bentley.Structural.Ism.Api_4_0;
using System.Windows.Forms;

internal partial class Module1
{
	/// <summary>
	/// Adds a new concrete to the model and copies each argument onto it. Nothing checks whether
	/// the name is already in use, so calling twice with one name gives two concretes with that
	/// name.
	/// </summary>
	internal static IIsmConcrete CreateConcrete(IIsmModel model, string name, IsmConcreteCompressiveStrengthTest compressiveStrengthTest, double compressiveStrength, double firstLoadCompressiveStrength, IsmConcretePropertyCalc elasticModulusCalc,
		double specifiedElasticModulus, double firstLoadSpecifiedElasticModulus, double poissonsRatio, double unitMass)
	{
		IIsmConcrete concrete = model.AddConcrete(null);
		concrete.Name = name;
		concrete.CompressiveStrengthTest = compressiveStrengthTest;
		concrete.CompressiveStrength = compressiveStrength;
		concrete.FirstLoadCompressiveStrength = firstLoadCompressiveStrength;
		concrete.ElasticModulusCalc = elasticModulusCalc;
		concrete.SpecifiedElasticModulus = specifiedElasticModulus;
		concrete.FirstLoadSpecifiedElasticModulus = firstLoadSpecifiedElasticModulus;
		concrete.PoissonsRatio = poissonsRatio;
		concrete.UnitMass = unitMass;

		return concrete;
	}

	/// <summary>
	/// Creates one concrete per mix definition with the same properties CreateConcrete sets. When
	/// m_addSlab is set, it also adds a 1 by 1 slab at the definition's position that uses that
	/// mix. An empty array adds nothing.
	/// </summary>
	internal static void AddConcreteMixesToStory(IIsmStory story, IsmConcreteMixDef[] mixDefs)
	{
		for (int i = 0; i < mixDefs.Length; i++)
		{
			IIsmConcrete concrete = story.Model.AddConcrete(null);
			concrete.Name = mixDefs[i].m_Name;
			concrete.CompressiveStrengthTest = mixDefs[i].m_CompressiveStrengthTest;
			concrete.CompressiveStrength = mixDefs[i].m_CompressiveStrength;
			concrete.FirstLoadCompressiveStrength = mixDefs[i].m_FirstLoadCompressiveStrength;
			concrete.ElasticModulusCalc = mixDefs[i].m_ElasticModulusCalc;
			concrete.SpecifiedElasticModulus = mixDefs[i].m_SpecifiedElasticModulus;
			concrete.FirstLoadSpecifiedElasticModulus = mixDefs[i].m_FirstLoadSpecifiedElasticModulus;
			concrete.PoissonsRatio = mixDefs[i].m_PoissonsRatio;
			concrete.UnitMass = mixDefs[i].m_UnitMass;

			// The concrete is already in the model at this point, so the name lookup inside
			// AddSlabAt can find it for the slab's material.
			IsmConcreteMixDef cmixDefI = mixDefs[i];
			if (cmixDefI.m_addSlab)
			{
				// The returned slab is not used further; it has already been added to the model
				// and assigned to the story.
				IIsmSurfaceMember slab = AddSlabAt(story, cmixDefI.m_Name, cmixDefI.m_posX, cmixDefI.m_posY);
			}
		}
	}
	/// <summary>
	/// Overwrites every property except the name on each concrete whose name matches a definition.
	/// Names with no match are skipped without error. The concrete list is read once, before the
	/// loop, because no concretes are added or removed here.
	/// </summary>
	internal static void UpdateConcretesFromMixDefs(IIsmModel model, IsmConcreteMixDef[] mixDefs)
	{
		IList<IIsmConcrete> concreteLst = model.GetConcretes();
		for (int i = 0; i < mixDefs.Length; i++)
		{
			IIsmConcrete concrete = FindConcreteByName(concreteLst, mixDefs[i].m_Name);
			if (concrete != null)
			{
				concrete.CompressiveStrengthTest = mixDefs[i].m_CompressiveStrengthTest;
				concrete.CompressiveStrength = mixDefs[i].m_CompressiveStrength;
				concrete.FirstLoadCompressiveStrength = mixDefs[i].m_FirstLoadCompressiveStrength;
				concrete.ElasticModulusCalc = mixDefs[i].m_ElasticModulusCalc;
				concrete.SpecifiedElasticModulus = mixDefs[i].m_SpecifiedElasticModulus;
				concrete.FirstLoadSpecifiedElasticModulus = mixDefs[i].m_FirstLoadSpecifiedElasticModulus;
				concrete.PoissonsRatio = mixDefs[i].m_PoissonsRatio;
				concrete.UnitMass = mixDefs[i].m_UnitMass;
			}
		}
	}
	/// <summary>
	/// Removes each named concrete from the model. Names that match nothing are ignored.
	/// </summary>
	internal static void RemoveConcretesByName(IIsmModel model, string[] mixNames)
	{
		IList<IIsmConcrete> concreteLst = model.GetConcretes();
		for (int i = 0; i < mixNames.Length; i++)
		{
			IIsmConcrete concrete = FindConcreteByName(concreteLst, mixNames[i]);
			if (concrete != null)
			{
				model.RemoveObject(concrete);
				// Dropping the concrete from the local list keeps it in step with the model. If a
				// name appears twice in mixNames, the second pass then finds the next concrete
				// with that name instead of the one just removed.
				concreteLst.Remove(concrete);
			}
		}
	}

	internal static IIsmSurfaceMember AddSlabAt(IIsmStory story, string mixName, double posX, double posY)
	{
		IsmSlabDef sldef = new IsmSlabDef();
		sldef.m_testName = "foo";
		// The boundary is a unit square whose lower corner is the given point. For example, posX 2
		// and posY 3 give corners (2,3) and (3,4).
		sldef.m_BoundaryXY = MakeRectangle(posX, posY, posX + 1, posY + 1);
		// When the story has no reference elevation, the slab is placed at -1.0.
		sldef.m_boundaryElevation = (story.ReferenceElevation == null) ? -1.0 : ((double)story.ReferenceElevation);
		sldef.m_thickness = 1.0;
		sldef.m_offset = 0.0;
		sldef.m_PlacementSurface = IsmPlacementSurface.ViewStart;
		// The slab's concrete is found later by this name in ApplyRegionDef. Modifiers and
		// openings are not set here, and the add helpers skip a null array.
		sldef.m_concreteName = mixName;

		return AddSlabFromDef(story, sldef);
	}

	/// <summary>
	/// Unlike AddSlabFromDef, this takes a boundary that is already 3D and a concrete object rather
	/// than a name. It sets no name, offset or placement surface.
	/// </summary>
	internal static IIsmSurfaceMember AddSurfaceMemberWithBoundary(IIsmStory story, IIsmCurve3D planaryBoundary, double thickness, IIsmConcrete concrete)
	{
		IIsmSurfaceMember surfMember = story.Model.AddSurfaceMember(null);
		surfMember.Story = story;
		surfMember.SetPlanarBoundary(planaryBoundary);
		surfMember.Thickness = thickness;
		surfMember.Material = concrete;
		surfMember.Use = IsmSurfaceMemberUse.FormedInPlace;
		surfMember.SystemKind = IsmSurfaceMemberSystemKind.TwoWaySlab;

		return surfMember;
	}

	/// <summary>
	/// The story is set before the region is applied. Modifiers and openings are added last, after
	/// the slab's own boundary and properties are in place.
	/// </summary>
	internal static IIsmSurfaceMember AddSlabFromDef(IIsmStory story, IsmSlabDef smDef)
	{
		IIsmSurfaceMember surfMember = story.Model.AddSurfaceMember(null);
		surfMember.Story = story;
		ApplyRegionDef(surfMember, smDef, story.Model);
		surfMember.Name = smDef.m_testName;
		surfMember.Use = IsmSurfaceMemberUse.FormedInPlace;
		surfMember.SystemKind = IsmSurfaceMemberSystemKind.TwoWaySlab;
		AddSlabModifiers(surfMember, smDef.m_modifiers);
		AddSlabOpenings(surfMember, smDef.m_openings);

		return surfMember;
	}
	/// <summary>
	/// Each modifier goes through ApplyRegionDef, the same step the slab uses, so it gets its
	/// boundary, thickness, offset, axis and concrete-by-name the same way. A null array adds no
	/// modifiers.
	/// </summary>
	internal static void AddSlabModifiers(IIsmSurfaceMember surfMember, IsmSlabModifierDef[] modifierDefs)
	{
		IIsmModel model = surfMember.Model;
		if (modifierDefs != null)
		{
			for (int i = 0; i < modifierDefs.Length; i++)
			{
				IsmSlabModifierDef modDef = modifierDefs[i];
				IIsmSurfaceMemberModifier surfMemberMod = surfMember.AddModifier(null);
				ApplyRegionDef(surfMemberMod, modDef, model);
				surfMemberMod.ModificationPriority = modDef.m_ModificationPriority;
			}
		}
	}
	/// <summary>
	/// Adds one opening by lifting a 2D outline to the given elevation, the same step
	/// AddSlabOpenings does for each definition.
	/// </summary>
	internal static void AddSlabOpening(IIsmSurfaceMember surfMember, IIsmPolyline2D boundaryXY, double boundaryElevation)
	{
		IIsmSurfaceMemberOpening opening = surfMember.AddOpening(null);
		opening.SetPlanarBoundary(Extend2DBoundaryTo3D(boundaryXY, boundaryElevation));
	}
	/// <summary>
	/// A null array adds nothing, and null entries inside the array are skipped.
	/// </summary>
	internal static void AddSlabOpenings(IIsmSurfaceMember surfMember, IsmSlabOpeningDef[] openingDefs)
	{
		if (openingDefs != null)
		{
			for (int i = 0; i < openingDefs.Length; i++)
			{
				IsmSlabOpeningDef openingDef = openingDefs[i];
				if (openingDef != null)
				{
					IIsmSurfaceMemberOpening opening = surfMember.AddOpening(null);
					opening.SetPlanarBoundary(Extend2DBoundaryTo3D(openingDef.m_BoundaryXY, openingDef.m_boundaryElevation));
				}
			}
		}
	}
	/// <summary>
	/// Shared by slabs and their modifiers. It turns the 2D outline into a 3D planar boundary at
	/// the definition's elevation. The material comes from the model's current concretes, so a
	/// concrete added just before this call can be found.
	/// </summary>
	internal static void ApplyRegionDef(IIsmSurfaceMemberRegion region, IsmSlabRegionDef regionDef, IIsmModel model)
	{
		region.SetPlanarBoundary(Extend2DBoundaryTo3D(regionDef.m_BoundaryXY, regionDef.m_boundaryElevation));
		region.Thickness = regionDef.m_thickness;
		region.Offset = regionDef.m_offset;
		region.PlacementSurface = regionDef.m_PlacementSurface;
		region.RAxisOrientation = regionDef.m_RAxisOrientation;
		region.Material = FindConcreteByName(model.GetConcretes(), regionDef.m_concreteName);
	}
	/// <summary>
	/// Creates a story-assigned beam with a rectangular section of thickness by width. Its
	/// orientation vector points up along +Z, and it is placed by its bottom point.
	/// </summary>
	internal static IIsmCurveMember AddStoryCurveMember(IIsmStory story, IIsmLineSegment3D location, double thickness, double width, IIsmConcrete concrete)
	{
		IIsmCurveMember beamMember = story.Model.AddCurveMember(null);
		beamMember.Location = location;
		beamMember.Material = concrete;
		beamMember.Story = story;
		IIsmParametricSection section = beamMember.Model.AddParametricSection(null, IsmParametricShapeKind.Rectangle);
		section.SetSolidRectangleDimensions(thickness, width);
		beamMember.Section = section;
		beamMember.MirrorShapeAboutYAxis = false;
		beamMember.Orientation = IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, 1);
		beamMember.PlacementPoint = IsmSectionPlacementPoint.Bottom;
		beamMember.SystemKind = IsmCurveMemberSystemKind.FramingBeam;
		beamMember.Use = IsmCurveMemberUse.CurvedElementCurve;

		return beamMember;
	}
	/// <summary>
	/// A positive width gives a depth by width rectangle. A width of zero or less gives a circle
	/// sized from depth. For example, width 0.3 gives a rectangle, while width 0 gives a circle. No
	/// story is assigned here.
	/// </summary>
	internal static IIsmCurveMember AddRectOrRoundCurveMember(IIsmModel model, IIsmLineSegment3D location, double depth, double width, IIsmConcrete concrete)
	{
		IIsmCurveMember columnMember = model.AddCurveMember(null);
		columnMember.Location = location;
		columnMember.Material = concrete;
		IIsmParametricSection section;
		if (width > 0.0)
		{
			section = columnMember.Model.AddParametricSection(null, IsmParametricShapeKind.Rectangle);
			section.SetSolidRectangleDimensions(depth, width);
		}
		else
		{
			section = columnMember.Model.AddParametricSection(null, IsmParametricShapeKind.Circle);
			section.SetSolidCircleDimensions(depth);
		}
		columnMember.Section = section;
		columnMember.MirrorShapeAboutYAxis = false;
		columnMember.Orientation = IsmApi.GetApi().GeometryApi.NewPoint3D(0, 1, 0);
		columnMember.PlacementPoint = IsmSectionPlacementPoint.Left;
		columnMember.SystemKind = IsmCurveMemberSystemKind.FramingBeam;
		columnMember.Use = IsmCurveMemberUse.Column;
		return columnMember;
	}
	internal static IIsmCurveMember CreateCurveMemberFromDef(IsmCurveMemberDef cmDef, IIsmStory story, string concreteName)
	{
		// A null definition returns null before anything is added to the model.
		if (cmDef == null)
		{
			return null;
		}
		IIsmCurveMember curveMember = story.Model.AddCurveMember(null);
		ApplyCurveMemberDef(curveMember, cmDef);
		// Only curved-element members are tied to the story; columns and other uses are left
		// without one.
		if (IsmCurveMemberUse.CurvedElementCurve == cmDef.m_Use)
			curveMember.Story = story;

		curveMember.Material = FindConcreteByName(story.Model.GetConcretes(), concreteName);
		return curveMember;
	}
	/// <summary>
	/// Copies the definition's placement and kind onto the member and builds a section for it.
	/// Columns use m_columnDepth, with a rectangle when m_width is positive and a circle otherwise.
	/// Every other use gets a rectangle from m_beamThickness and m_width.
	/// </summary>
	internal static void ApplyCurveMemberDef(IIsmCurveMember cm, IsmCurveMemberDef cmDef)
	{
		cm.Name = cmDef.m_testName;
		cm.Location = cmDef.m_Location;
		cm.Orientation = cmDef.m_orientation;
		cm.Use = cmDef.m_Use;
		cm.MirrorShapeAboutYAxis = cmDef.m_MirrorShapeAboutYAxis;
		cm.PlacementPoint = cmDef.m_PlacementPoint;
		cm.SystemKind = cmDef.m_SystemKind;
		if (IsmCurveMemberUse.Column == cmDef.m_Use)
		{
			IIsmParametricSection section;
			if (cmDef.m_width > 0.0)
			{
				section = cm.Model.AddParametricSection(null, IsmParametricShapeKind.Rectangle);
				section.SetSolidRectangleDimensions(cmDef.m_columnDepth, cmDef.m_width);
			}
			else
			{
				section = cm.Model.AddParametricSection(null, IsmParametricShapeKind.Circle);
				section.SetSolidCircleDimensions(cmDef.m_columnDepth);
			}
			cm.Section = section;
		}
		else
		{
			IIsmParametricSection section = cm.Model.AddParametricSection(null, IsmParametricShapeKind.Rectangle);
			section.SetSolidRectangleDimensions(cmDef.m_beamThickness, cmDef.m_width);
			cm.Section = section;
		}

	}

	/// <summary>
	/// Lays an open U tie along the segment from startPoint to endPoint. The T axis is vertical,
	/// and the S axis is the cross product of +Z with the path direction. For a path along +X,
	/// (0,0,1)×(1,0,0) gives an S axis of (0,1,0).
	/// </summary>
	internal static IIsmOpenUTieRebar CreateOpenUTieRebar(IIsmSpanningMember member, IIsmPoint3D startPoint, IIsmPoint3D endPoint, double spacing, double depth, double width, IIsmRebarMaterial rebarMat)
	{
		IIsmOpenUTieRebar rebar = member.AddOpenUTieRebar(null);
		rebar.LayoutPath = IsmApi.GetApi().GeometryApi.NewLineSegment3D(startPoint, endPoint);
		IIsmPoint3D upDir = IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, 1);
		// The direction is read back from the path just assigned, so it always matches startPoint
		// to endPoint.
		IIsmPoint3D horziAxis = rebar.LayoutPath.StartDirection.UnitVector();
		IIsmPoint3D zAxis = IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, 1).CrossProduct(horziAxis);
		rebar.SetSAxisTAxis(zAxis, upDir);
		rebar.Spacing = spacing;
		rebar.Depth = depth;
		rebar.Width = width;
		rebar.Material = rebarMat;
		return rebar;
	}

	/// <summary>
	/// Sets up its axes the same way as CreateOpenUTieRebar, but adds a closed rectangular tie to
	/// the member.
	/// </summary>
	internal static IIsmRectangleTieRebar CreateRectangleTieRebar(IIsmSpanningMember member, IIsmPoint3D startPoint, IIsmPoint3D endPoint, double spacing, double depth, double width, IIsmRebarMaterial rebarMat)
	{
		IIsmRectangleTieRebar rebar = member.AddRectangleTieRebar(null);
		rebar.LayoutPath = IsmApi.GetApi().GeometryApi.NewLineSegment3D(startPoint, endPoint);
		IIsmPoint3D upDir = IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, 1);
		IIsmPoint3D horziAxis = rebar.LayoutPath.StartDirection.UnitVector();
		IIsmPoint3D zAxis = IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, 1).CrossProduct(horziAxis);
		rebar.SetSAxisTAxis(zAxis, upDir);
		rebar.Spacing = spacing;
		rebar.Depth = depth;
		rebar.Width = width;
		rebar.Material = rebarMat;
		return rebar;
	}

	/// <summary>
	/// Uses the same path and axis setup as the tie helpers, but sets a bar length instead of depth
	/// and width.
	/// </summary>
	internal static IIsmStraightPerpendicularRebar CreateStraightRebar(IIsmSpanningMember member, IIsmPoint3D startPoint, IIsmPoint3D endPoint, double spacing, double length, IIsmRebarMaterial rebarMat)
	{
		IIsmStraightPerpendicularRebar rebar = member.AddStraightPerpendicularRebar(null);
		rebar.LayoutPath = IsmApi.GetApi().GeometryApi.NewLineSegment3D(startPoint, endPoint);
		IIsmPoint3D upDir = IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, 1);
		IIsmPoint3D horziAxis = rebar.LayoutPath.StartDirection.UnitVector();
		IIsmPoint3D zAxis = IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, 1).CrossProduct(horziAxis);
		rebar.SetSAxisTAxis(zAxis, upDir);
		rebar.Spacing = spacing;
		rebar.Length = length;
		rebar.Material = rebarMat;
		return rebar;
	}
}
