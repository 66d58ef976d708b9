using System;
using System.Collections.Generic;

using Bentley.Structural.Ism.Api_4_0;

using Bentley.Structural.Concept;

internal partial class Module1
{
	#region ISM API Utilities

	#region Substructure and Object utilities

	internal static IIsmSubStructure FindSubStructure(IIsmModel model, string subStructureName)
	{
		foreach (IIsmSubStructure subStructure in model.GetSubStructures())
		{
			// Ordinal, case-sensitive match; the first substructure with the name wins. Null means
			// none matched.
			if (subStructure.Name.Equals(subStructureName))
				return subStructure;
		}

		return null;
	}

	/// <summary>
	/// Determines the entity type of an ISM object
	/// </summary>
	/// <param name="object">the object to query</param>
	/// <returns>a textual description of the object</returns>
	internal static string DescribeObjectType(IIsmObject @object)
	{
		// default text description of the object's IsmType
		string typeDescription = ((IsmObjectType)@object.IsmType).ToString();

		if (IsmObjectType.SurfaceMember == @object.IsmType)
		{
			IIsmSurfaceMember surfaceMember = CastToSurfaceMember(@object);
			if (IsmUtil.IsWall(surfaceMember))
				return "Wall";
			if (IsmUtil.IsSlab(surfaceMember))
				return "Slab";
			if (IsmUtil.IsFooting(surfaceMember))
				return "Footing";

			// A surface member that is not a wall, slab or footing is described by its type and
			// its use, defaulting to use 0 when none is set.
			IsmSurfaceMemberUse use = GetSurfaceMemberUseOrDefault(surfaceMember, 0);
			return typeDescription + ':' + use.ToString();
		}
		else if (IsmObjectType.CurveMember == @object.IsmType)
		{
			IIsmCurveMember curveMember = CastToCurveMember(@object);
			if (IsmUtil.IsBeam(curveMember))
				return "Beam";
			if (IsmUtil.IsColumn(curveMember))
				return "Column";

			// A curve member that is neither a beam nor a column is described by its type and its
			// use, defaulting to use 0 when none is set.
			IsmCurveMemberUse use = GetCurveMemberUseOrDefault(curveMember, 0);
			return typeDescription + ':' + use.ToString();
		}
		return typeDescription;
	}

	internal static string DescribeObject(IIsmObject @object)
	{
		return FormatDescription(DescribeObjectType(@object), @object.Name, @object.ShortId);
	}

	/// <summary>
	/// Construct a description from the object's type, its name (if any) and its id
	/// </summary>
	/// <param name="type">type of object to query</param>
	/// <param name="name">text description in ISM</param>
	/// <param name="id">the object's id</param>
	/// <returns>a textual description of the object's name and id</returns>
	internal static string FormatDescription(string type, string name, string id)
	{
		// The name is quoted only when present. For example, ("Beam", "B1", "12") gives Beam "B1"
		// (12), and ("Beam", null, "12") gives Beam (12).
		string s = type;
		if (false == string.IsNullOrEmpty(name))
			s = type + " \"" + name + "\"";

		return s + " (" + id + ")";
	}

	#endregion

	#region Object collectors

	internal static IList<IIsmCurveMember> GetStoryBeams(IIsmModel model, string storyId)
	{
		IIsmStory story = null;
		// A null storyId disables the story filter, and every beam in the model is returned.
		if (null != storyId)
			story = AsStory(model.FindObject(storyId));

		List<IIsmCurveMember> beamList = new List<IIsmCurveMember>();
		foreach (IIsmCurveMember curveMember in model.GetCurveMembers())
		{
			if (false == IsmUtil.IsBeam(curveMember))
				continue;

			if ((null != story) && (false == curveMember.TouchesOrOnStory(story)))
				continue;

			beamList.Add(curveMember);
		}
		return beamList;
	}

	internal static IList<IIsmSurfaceMember> GetStorySlabsAndFootings(IIsmModel model, string storyId)
	{
		IIsmStory story = null;
		// A null storyId returns every slab and footing in the model.
		if (null != storyId)
			story = AsStory(model.FindObject(storyId));

		List<IIsmSurfaceMember> memberList = new List<IIsmSurfaceMember>();
		foreach (IIsmSurfaceMember surfaceMember in model.GetSurfaceMembers())
		{
			if (false == IsmUtil.IsSlabOrFooting(surfaceMember))
				continue;

			if ((null != story) && (false == surfaceMember.TouchesOrOnStory(story)))
				continue;

			memberList.Add(surfaceMember);
		}
		return memberList;
	}

	internal static IList<IIsmSurfaceMember> FilterSurfaceMembers(IList<IIsmMember> memberList)
	{
		List<IIsmSurfaceMember> objectList = new List<IIsmSurfaceMember>();
		foreach (IIsmMember member in memberList)
			if (IsmObjectType.SurfaceMember == ((IIsmObject)(member)).IsmType)
			{
				IIsmSurfaceMember surfaceMember = GetSurfaceMember(member);
				objectList.Add(surfaceMember);
			}
		return objectList;
	}

	#endregion

	#region Placement utilities

	internal static void ApplyPlacementDefaults(IIsmModel model)
	{
		foreach (IIsmSurfaceMember surfaceMember in model.GetSurfaceMembers())
		{
			// Slabs and footings get their own standardization; every other surface member, such
			// as a wall, goes through the general one.
			if (IsmUtil.IsSlabOrFooting(surfaceMember))
				StandardizeSlabOrFootingPlacement(surfaceMember);
			else
				StandardizeSurfaceMemberPlacement(surfaceMember);
		}
		foreach (IIsmCurveMember curveMember in model.GetCurveMembers())
			ApplyDefaultPlacementPoint(curveMember);
	}

	/// <summary>
	/// Must be called for each curve member prior to querying for its section shapes and placement transformations.
	/// If the curve member has no placement point specified, a sensible default is chosen.
	/// </summary>
	/// <param name="curveMember">the curve member</param>
	internal static void ApplyDefaultPlacementPoint(IIsmCurveMember curveMember)
	{
		// If the curve member does not specify a placement point, we need to make a sensible choice based on
		// the member type.
		if (((null == curveMember.PlacementPoint) || (curveMember.PlacementPoint.Value == 0)))
		{
			if (IsmUtil.IsBeam(curveMember))
				curveMember.PlacementPoint = IsmSectionPlacementPoint.TopCenter;
			else if (IsmUtil.IsColumn(curveMember))
				curveMember.PlacementPoint = IsmSectionPlacementPoint.MiddleCenter;
		}
	}

	internal static double GetBoundaryZ(IIsmSurfaceMemberRegion surfaceMemberRegion)
	{
		// Only the start point's z is read, so this is the region's height only when its boundary
		// is level.
		return surfaceMemberRegion.GetPlanarBoundary().StartPoint.Z;
	}

	internal static IList<IIsmSurfaceMemberModifier> GetSortedModifiers(IIsmSurfaceMember surfMbr)
	{
		List<IIsmSurfaceMemberModifier> modifiers = new List<IIsmSurfaceMemberModifier>(surfMbr.Modifiers);
		modifiers.Sort(CompareModificationPriority);
		return modifiers;
	}

	internal static int CompareModificationPriority(IIsmSurfaceMemberModifier arg1, IIsmSurfaceMemberModifier arg2)
	{
		int val1, val2;
		// A missing priority counts as −1, so unprioritized modifiers sort before any with
		// priority 0 or higher. List.Sort is not stable, so equal priorities may come out in any
		// order.
		if (null != arg1.ModificationPriority)
			val1 = arg1.ModificationPriority.Value;
		else
			val1 = -1;

		if (null != arg2.ModificationPriority)
			val2 = arg2.ModificationPriority.Value;
		else
			val2 = -1;

		return val1 - val2;
	}

	/// <summary>
	/// Retrieves from a curve member, its constant section definition. If the curve member has no section,
	/// an exception is thrown.
	/// </summary>
	/// <param name="curveMember">the curve member</param>
	/// <returns>the constant section</returns>
	internal static IIsmConstantSection GetConstantSection(IIsmCurveMember curveMember)
	{
		IIsmSection section = curveMember.Section;
		if (null == section)
			throw new Exception("Non-constant ISM curve member section shape");

		return AsConstantSection(section);
	}

	/// <summary>
	/// Change a curve member's section placement point to a new setting, adjusting the member's location
	/// such that the geometric location of the section remains unchanged.
	/// </summary>
	/// <param name="curveMember">the curve member</param>
	/// <param name="newPlacementPoint">the new placement point setting</param>
	internal static void SetPlacementPointKeepingMirror(IIsmCurveMember curveMember, IsmSectionPlacementPoint newPlacementPoint)
	{
		// Make the mirroring setting explicit before changing the placement point.
		bool? oldMirroring = curveMember.MirrorShapeAboutYAxis;
		// A null mirror flag is written as an explicit false before moving, so
		// SetPlacementPointAndAdjustLocation works from a defined mirror state.
		curveMember.MirrorShapeAboutYAxis = (oldMirroring != null && oldMirroring.Value);

		curveMember.SetPlacementPointAndAdjustLocation(newPlacementPoint);
	}


	/// <summary>
	/// Get the bounding box extents of a curve from its start point and control points.
	/// </summary>
	/// <param name="curve">the curve</param>
	/// <param name="minExtent">(output) the minimum extent of the bounding box</param>
	/// <param name="maxExtent">(output) the maximum extent of the bounding box</param>
	internal static void GetCurveExtents(IIsmCurve3D curve, ref IIsmPoint3D minExtent, ref IIsmPoint3D maxExtent)
	{
		double x1 = curve.StartPoint.X,
			y1 = curve.StartPoint.Y,
			z1 = curve.StartPoint.Z,
			x2 = curve.StartPoint.X,
			y2 = curve.StartPoint.Y,
			z2 = curve.StartPoint.Z;

		foreach (IIsmPoint3D point in curve.ControlPoints())
		{
			x1 = Min(x1, point.X);
			y1 = Min(y1, point.Y);
			z1 = Min(z1, point.Z);
			x2 = Max(x2, point.X);
			y2 = Max(y2, point.Y);
			z2 = Max(z2, point.Z);
		}

		// A curve with no control points beyond the start point yields a zero-size box at that
		// point.
		minExtent = IsmApi.GetApi().GeometryApi.NewPoint3D(x1, y1, z1);
		maxExtent = IsmApi.GetApi().GeometryApi.NewPoint3D(x2, y2, z2);
	}

	internal static void MergeExtents(IIsmPoint3D aMinExtent, IIsmPoint3D aMaxExtent, IIsmPoint3D bMinExtent, IIsmPoint3D bMaxExtent,
		ref IIsmPoint3D cMinExtent, ref IIsmPoint3D cMaxExtent)
	{
		// Calculate the union of two bounding boxes.
		IIsmPoint3D minExtent = IsmApi.GetApi().GeometryApi.NewPoint3D(
			Min(aMinExtent.X, bMinExtent.X), Min(aMinExtent.Y, bMinExtent.Y), Min(aMinExtent.Z, bMinExtent.Z));
		// The union is taken component by component, so the result can be a corner that neither
		// input box has.
		IIsmPoint3D maxExtent = IsmApi.GetApi().GeometryApi.NewPoint3D(
			Max(aMaxExtent.X, bMaxExtent.X), Max(aMaxExtent.Y, bMaxExtent.Y), Max(aMaxExtent.Z, bMaxExtent.Z));

		cMinExtent = minExtent;
		cMaxExtent = maxExtent;
	}

	/// <summary>
	/// Returns the normal vector of the given curve, computed from its first distinct control points.
	/// </summary>
	/// <param name="curve">the ISM curve</param>
	/// <returns>the normal vector, or a zero vector if none can be determined</returns>
	internal static IIsmPoint3D GetCurveNormal(IIsmCurve3D curve)
	{
		int i;
		IList<IIsmPoint3D> points = curve.ControlPoints();
		IIsmPoint3D p0 = points[0], p1 = p0, p2, d1, d2, v;
		// Skip control points that coincide with the first one. A curve with one point, or with
		// all points equal, leaves i at Count and falls through to the zero vector.
		for (i = 1; i < points.Count; i++)
		{
			p1 = points[i];
			if (false == p1.Equals(p0))
				break;
		}
		if (i < points.Count)
		{
			d1 = p1.Minus(p0);
			// The loop restarts at p1, whose cross product with d1 is zero, so the first usable
			// point is the next one that is not collinear. For example, p0=(0,0,0), p1=(1,0,0),
			// p2=(0,1,0) gives (0,0,1).
			for (; i < points.Count; i++)
			{
				p2 = points[i];
				d2 = p2.Minus(p0);
				v = d1.CrossProduct(d2);
				if (v.X != 0 || v.Y != 0 || v.Z != 0)
					return v.UnitVector();
			}
		}

		// default orientation
		return p0.Times(0.0);
	}

	/// <summary>
	/// Create a transformed copy of a curve geometry, adjusting its control points relative to a displacement
	/// distance in a specified direction.
	/// </summary>
	/// <param name="curve">the ISM curve</param>
	/// <param name="direction">the direction from the current ISM curve position</param>
	/// <param name="distance">the distance to displace the curve's control point</param>
	/// <returns>the transformed copy of the curve, as a polyline</returns>
	internal static IIsmCurve3D OffsetCurve(IIsmCurve3D curve, IIsmPoint3D direction, double distance)
	{
		// Zero distance returns the caller's own curve instance rather than a copy.
		if (0 == distance)
			return curve;

		IIsmPoint3D[] displacedPoints = new IIsmPoint3D[curve.ControlPointCount];
		// Direction must be non-zero for UnitVector. Every control point moves by the same vector,
		// and the result is always a polyline whatever the input curve type.
		IIsmPoint3D displacement = direction.UnitVector().Times(distance);
		for (int i = 0; i < curve.ControlPointCount; i++)
			displacedPoints[i] = curve.ControlPoint(i).Plus(displacement);

		return IsmApi.GetApi().GeometryApi.NewPolyline3D(displacedPoints);
	}

	/// <summary>
	/// Computes the magnitude of the unit force direction relative to the local axes of a member. The force
	/// argument is an unmanaged pointer, and the method must therefore be compiled as an unsafe method.
	/// </summary>
	/// <param name="cptForce">pointer to an unmanaged force structure</param>
	/// <param name="member">an ISM member</param>
	/// <returns>the computed component of the force direction</returns>
	internal static unsafe double ComputeForceAlongMember(CptForce* cptForce, IIsmMember member)
	{
		double forceInMemberLocalZDirection;

		IIsmCurveMember curveMember;
		IIsmPoint3D memberLocalXAxis = null, memberLocalYAxis = null, memberLocalZAxis = null;
		curveMember = null;

		// The force is reduced to a unit vector, so the result is a ratio in [0,1] and does not
		// depend on the force magnitude.
		IIsmPoint3D cptForceVector = ToIsmPoint3D(cptForce, 1.0).UnitVector();
		if (IsmObjectType.SurfaceMember == (((IIsmObject)(member)).IsmType))
		{
			GetSurfaceAxes(GetSurfaceMember(member), ref memberLocalXAxis,
				ref memberLocalYAxis, ref memberLocalZAxis);

			// For a surface, the result is |cos| of the angle between the unit force and the plane
			// normal: 1 for a force along the normal, 0 for one in the plane.
			forceInMemberLocalZDirection = Abs(cptForceVector.DotProduct(memberLocalZAxis));
		}
		else
		{
			curveMember = GetCurveMember(member);

			// For our purposes, the 'localXAxis' of a curve is no different than its unit direction vector.
			// The 'localYAxis' is simply the orientation of the section shape.

			memberLocalXAxis = curveMember.Location.EndPoint.Minus(curveMember.Location.StartPoint).UnitVector();

			memberLocalYAxis = curveMember.Orientation;
			memberLocalYAxis.CrossProduct(memberLocalXAxis);
			// For a curve, |f × x| with both unit vectors is |sin| of the angle to the member
			// axis, the share of the force across the member. For example, a force (0,0,1) on a
			// beam along (1,0,0) gives 1.
			forceInMemberLocalZDirection = cptForceVector.CrossProduct(memberLocalXAxis).Magnitude();
		}
		return forceInMemberLocalZDirection;
	}

	/// <summary>
	/// Computes the local axes of a surface member. The 'z' axis is the normal of its planar boundary; the 'x'
	/// axis is taken from the member's axis orientation or, if none is given, derived from the boundary.
	/// </summary>
	/// <param name="surfMember">an ISM surface member</param>
	/// <param name="xAxis">(output) the 'x' axis of the surface member</param>
	/// <param name="yAxis">(output) the 'y' axis of the surface member</param>
	/// <param name="zAxis">(output) the 'z' axis of the surface member</param>
	internal static void GetSurfaceAxes(IIsmSurfaceMember surfMember,
		ref IIsmPoint3D xAxis, ref IIsmPoint3D yAxis, ref IIsmPoint3D zAxis)
	{
		zAxis = GetCurveNormal(surfMember.GetPlanarBoundary());
		if (null != surfMember.RAxisOrientation)
			xAxis = surfMember.RAxisOrientation;
		else
		{
			// Without an axis orientation, walls take their 'x' axis from the boundary edge whose x and y
			// both differ and whose change in z is smallest.
			xAxis = IsmApi.GetApi().GeometryApi.NewPoint3D(1, 0, 0);
			if (IsmUtil.IsWall(surfMember))
			{
				float dVectorZDistanceSoFar = float.MaxValue; // smaller z distance wins
				IList<IIsmPoint3D> pointList = surfMember.GetPlanarBoundary().ControlPoints();
				for (int iIndex0 = 0; iIndex0 < pointList.Count; iIndex0++)
				{
					IIsmPoint3D pointZeroIsm = pointList[iIndex0];
					// The modulo closes the polygon, so the last point pairs with the first.
					IIsmPoint3D pointOneIsm = pointList[(iIndex0 + 1) % pointList.Count];
					float dVectorZDistance = (float)Math.Abs(pointOneIsm.Z - pointZeroIsm.Z);
					// Exact comparisons: an edge that is only nearly vertical or nearly
					// axis-aligned in plan still counts as having both x and y differ.
					if (pointZeroIsm.X != pointOneIsm.X && pointZeroIsm.Y != pointOneIsm.Y // x and y must both differ
						&& (0 == iIndex0 || dVectorZDistance < dVectorZDistanceSoFar)) // smaller z distance wins
					{
						xAxis = pointOneIsm.Minus(pointZeroIsm);
						dVectorZDistanceSoFar = dVectorZDistance;
					}
				}
			}
		}
		// y = z × x. When x comes from RAxisOrientation or the (1,0,0) default, it is not forced
		// perpendicular to z, so y is not necessarily a unit vector.
		yAxis = zAxis.CrossProduct(xAxis);
	}

	/// <summary>
	/// Gets a bounding box for a given ISM member.
	/// </summary>
	/// <param name="member">an ISM member</param>
	/// <param name="minExtent">(output) its minimum extent</param>
	/// <param name="maxExtent">(output) its maximum extent</param>
	internal static void GetMemberExtents(IIsmMember member, ref IIsmPoint3D minExtent, ref IIsmPoint3D maxExtent)
	{
		if (IsmObjectType.SurfaceMember == (((IIsmObject)(member)).IsmType))
			BoundingBoxForSurfaceMember(GetSurfaceMember(member), ref minExtent, ref maxExtent);
		else
			GetCurveMemberExtents(GetCurveMember(member), ref minExtent, ref maxExtent);
	}

	/// <summary>
	/// Gets a bounding box for a given ISM curve member, including the extents of its section shape.
	/// </summary>
	/// <param name="curveMember">an ISM curve member</param>
	/// <param name="minExtent">(output) its minimum extent</param>
	/// <param name="maxExtent">(output) its maximum extent</param>
	internal static void GetCurveMemberExtents(IIsmCurveMember curveMember, ref IIsmPoint3D minExtent, ref IIsmPoint3D maxExtent)
	{
		// We want the bounding box for the section, not just for the curve. So we cycle the section placement
		// point through the section's corners and compute the curve extents for each placement.

		IsmSectionPlacementPoint[] placementPointsToExamine =
		{
			IsmSectionPlacementPoint.TopLeft,
			IsmSectionPlacementPoint.TopRight,
			IsmSectionPlacementPoint.BottomLeft,
			IsmSectionPlacementPoint.BottomRight,
		};

		// Remember the caller's placement point before the loop moves the member; a null setting
		// is restored as Default rather than left null.
		IsmSectionPlacementPoint originalPlacementPoint = (null != curveMember.PlacementPoint ?
			curveMember.PlacementPoint.Value : IsmSectionPlacementPoint.Default);

		IIsmPoint3D placedCurveMinExtent = null, placedCurveMaxExtent = null;
		// Each call to SetPlacementPointKeepingMirror shifts the member's location so the section
		// stays put. The location curve therefore passes through each section corner in turn, and
		// the union of the four curve boxes encloses the whole section.
		for (int assortedIndex = 0; assortedIndex < placementPointsToExamine.Length; assortedIndex++)
		{
			SetPlacementPointKeepingMirror(curveMember, placementPointsToExamine[assortedIndex]);
			GetCurveExtents(curveMember.Location, ref placedCurveMinExtent, ref placedCurveMaxExtent);

			// The first pass seeds the box; merging into the initial ref arguments would mix in
			// whatever the caller passed.
			if (0 == assortedIndex)
			{
				minExtent = placedCurveMinExtent;
				maxExtent = placedCurveMaxExtent;
			}
			else
				MergeExtents(minExtent, maxExtent,
					placedCurveMinExtent, placedCurveMaxExtent, ref minExtent, ref maxExtent);
		}

		// Restore the original placement point.
		bool? nullableMirrorShapeAboutYAxis = curveMember.MirrorShapeAboutYAxis;
		// This repeats the mirror step of SetPlacementPointKeepingMirror so the restore moves the
		// location back by the same rule that moved it.
		curveMember.MirrorShapeAboutYAxis = (nullableMirrorShapeAboutYAxis != null && nullableMirrorShapeAboutYAxis.Value);
		curveMember.SetPlacementPointAndAdjustLocation(originalPlacementPoint);
	}

	/// <summary>
	/// Given a new orientation, returns the previous orientation if both are parallel, otherwise the new one.
	/// </summary>
	/// <param name="newOrientation">the new orientation</param>
	/// <param name="oldOrientation">the previous orientation</param>
	/// <returns>the orientation vector</returns>
	internal static IIsmPoint3D ChooseOrientation(IIsmPoint3D newOrientation,
		IIsmPoint3D oldOrientation)
	{
		if (null == oldOrientation)
			return SnapToAxis(newOrientation);

		double pointProduct = newOrientation.DotProduct(oldOrientation);
		// This is a dot-product test against 1 only, so it matches same-direction unit vectors. An
		// opposite vector (dot −1) returns the new orientation. Keeping the old instance avoids
		// tiny drift from recomputed values.
		if (Abs(pointProduct - 1.0) < 1e-12)
			return oldOrientation;
		return newOrientation;
	}

	/// <summary>
	/// Given an orientation vector, returns the exact axis direction if it lies on one of the axes.
	/// </summary>
	/// <param name="orientation">the orientation normal</param>
	/// <returns>the normalized vector</returns>
	internal static IIsmPoint3D SnapToAxis(IIsmPoint3D orientation)
	{
		// Only the single tested component is checked against ±1. For unit input, the others are
		// then near zero, and the returned vector replaces them with exact zeros.
		if (Abs(orientation.X - 1.0) < 1e-12)
			return IsmApi.GetApi().GeometryApi.NewPoint3D(1, 0, 0);
		if (Abs(orientation.X - -1.0) < 1e-12)
			return IsmApi.GetApi().GeometryApi.NewPoint3D(-1, 0, 0);
		if (Abs(orientation.Y - 1.0) < 1e-12)
			return IsmApi.GetApi().GeometryApi.NewPoint3D(0, 1, 0);
		if (Abs(orientation.Y - -1.0) < 1e-12)
			return IsmApi.GetApi().GeometryApi.NewPoint3D(0, -1, 0);
		if (Abs(orientation.Z - 1.0) < 1e-12)
			return IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, 1);
		if (Abs(orientation.Z - -1.0) < 1e-12)
			return IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, -1);

		return orientation;
	}

	/// <summary>
	/// Orders the end points of a line segment so that the start point is the lower one, compared by z,
	/// then y, then x.
	/// </summary>
	/// <param name="lineRide">the line segment</param>
	/// <returns>the line segment, or a new one with swapped end points</returns>
	internal static IIsmLineSegment3D NormalizeLineSegment(IIsmLineSegment3D lineRide)
	{
		IIsmPoint3D startPoint = lineRide.StartPoint, endPoint = lineRide.EndPoint;
		// The lower end is found by z, then y, then x. For example, (0,5,2)→(0,1,2) is returned as
		// (0,1,2)→(0,5,2). An already ordered or zero-length segment comes back as the same
		// instance.
		if (startPoint.Z > endPoint.Z || (startPoint.Z == endPoint.Z && startPoint.Y > endPoint.Y)
			|| (startPoint.Z == endPoint.Z && startPoint.Y == endPoint.Y && startPoint.X > endPoint.X))
			return IsmApi.GetApi().GeometryApi.NewLineSegment3D(endPoint, startPoint);

		return lineRide;
	}

	/// <summary>
	/// Ensures that an ISM direction points upward. If the argument is null, the method returns a vector in
	/// the +z direction; if it points downward (compared by z, then y, then x), it is reversed.
	/// </summary>
	/// <param name="desiredZDirection">the direction</param>
	/// <returns>the new point</returns>
	internal static IIsmPoint3D NormalizeDirection(IIsmPoint3D desiredZDirection)
	{
		if (null == desiredZDirection)
			return IsmApi.GetApi().GeometryApi.NewPoint3D(0, 0, 1);

		// This uses the same z, y, x tie-break as NormalizeLineSegment, so a vector and its
		// negation normalize to one value. For example, (0,−1,0) gives (0,1,0). A zero vector
		// comes back unchanged.
		if (desiredZDirection.Z < 0
			|| (0 == desiredZDirection.Z && desiredZDirection.Y < 0)
			|| (0 == desiredZDirection.Z && 0 == desiredZDirection.Y && desiredZDirection.X < 0))
			return desiredZDirection.Times(-1);

		return desiredZDirection;
	}
	#endregion

	#region Native helpers

	internal static unsafe void ApplyToObjects(AppObjectHandle* appObject, IList<IIsmObject> objList)
	{
		ApplyToObjects(appObject, IsmUtil.GetObjectIds(objList));
	}

	internal static unsafe void SetNormalCursor(NormalCursor* cursor)
	{
		ApplyCursor((SetCursor*)cursor);
	}

	internal static unsafe void ShowMaterialDialog(IsmSetMaterialDialog* dialog)
	{
		ShowDialog((QDialog*)dialog);
	}

	internal static unsafe bool IsStandardLoadingType(AppObjectHandle* loading)
	{
		ALoadingType.Type loadingType = GetLoadingType(loading);
		int typeValue = (int)loadingType;
		// Only the first three ordinal values of the loading type count as standard; any other
		// value returns false.
		return typeValue == 0 || typeValue == 1 || typeValue == 2;
	}

	internal static unsafe void ReleaseFilter(AFilter* filter)
	{
		ReleaseObject((AObject*)filter);
	}

	internal static unsafe void ReleaseErrorHandler(BackEndErrorHandler* errorHandler)
	{
		ReleaseObject((AObject*)errorHandler);
	}

	internal static unsafe void ReportSilentException(ASilentException* exception)
	{
		ReportException((AException*)exception);
	}

	internal static unsafe void ShowErrorLogDialog(IsmErrorLogDialog* dialog)
	{
		ShowDialog((QDialog*)dialog);
	}

	#endregion

	#region Standard form

	internal static void PutSurfacesInStandardForm(IList<IIsmSurfaceMember> objectList)
	{
		foreach (IIsmSurfaceMember surfaceMember in objectList)
			surfaceMember.PutInStandardForm();
	}

	internal static void PutCircleTiesInStandardForm(IList<IIsmCircleTieRebar> objectList)
	{
		foreach (IIsmCircleTieRebar tie in objectList)
			tie.PutInStandardForm();
	}

	internal static void PutCustomRebarsInStandardForm(IList<IIsmCustomPerpendicularRebar> objectList)
	{
		foreach (IIsmCustomPerpendicularRebar rebar in objectList)
			rebar.PutInStandardForm();
	}

	internal static void PutDiamondTiesInStandardForm(IList<IIsmDiamondTieRebar> objectList)
	{
		foreach (IIsmDiamondTieRebar tie in objectList)
			tie.PutInStandardForm();
	}

	internal static void PutLappedTopTiesInStandardForm(IList<IIsmLappedTopRectangleTieRebar> objectList)
	{
		foreach (IIsmLappedTopRectangleTieRebar tie in objectList)
			tie.PutInStandardForm();
	}

	internal static void PutOpenUTiesInStandardForm(IList<IIsmOpenUTieRebar> objectList)
	{
		foreach (IIsmOpenUTieRebar tie in objectList)
			tie.PutInStandardForm();
	}

	#endregion

	#endregion
}
