using System;
using System.Linq;
using System.Collections.Generic;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Concept
{
    public static class IsmUtil
    {
        #region Private Constants

        // the tolerance used to compare directions of vectors
        private const double cDirectionTolerance = 0.0001;

        // Tolerance used to determine if a curve's endpoints are at the same elevation.
        private const double cHorizontalTolerance = 1.0;

        #endregion // Private Constants

        #region Public Constants

        // Tolerance used when converting curves to polylines
        public const double cPolygonToleranceMM = 0.1;

        #endregion // Public Constants

        #region Public Functions

        // Takes a list of points on a line, sorts the points by their "2D comparison" function,
        // and then returns the first and last points of the sorted list.
        public static IIsmLineSegment2D ComputeCurve3DElevationIntersection(IIsmCurve3D curve, double elevation)
        {
            // The intersection is found by walking every edge of the boundary, including the
            // closing edge, and collecting the XY points where edges meet the plane. The collected
            // points are then reduced to the two extremes, and the result is oriented to match the
            // boundary's normal. It returns null when fewer than two distinct points are found.
            IIsmApi api = IsmEntryPoint.GetIsmApi();

            // These lines should create a list of endpoints that sit on the same line.  There are three cases to create this list,
            // requiring each segment on the curve to calculate where they cross the plane.
            List<IIsmPoint2D> endPointsOnLine = new List<IIsmPoint2D>();
            for (int i = 0; i < curve.ControlPointCount; i++)
            {
                IIsmPoint3D controlPoint0 = curve.ControlPoint(i);
                // The modulo wraps the last control point back to the first, so the boundary is
                // treated as a closed loop. For a curve with N points there are N edges, and the
                // last edge runs from point N-1 to point 0.
                IIsmPoint3D controlPoint1 = curve.ControlPoint((i + 1) % curve.ControlPointCount);

                // Check for "zero length" line segment
                if (controlPoint0.Equals(controlPoint1))
                {
                    continue;
                }
                // Case 1:  Both points are at the elevation (within tolerance), both points should be kept
                if (ToleranceEquals(controlPoint0.Z, elevation, cHorizontalTolerance) && ToleranceEquals(controlPoint1.Z, elevation, cHorizontalTolerance))
                {
                    endPointsOnLine.Add(api.GeometryApi.NewPoint2D(controlPoint0.X, controlPoint0.Y));
                    endPointsOnLine.Add(api.GeometryApi.NewPoint2D(controlPoint1.X, controlPoint1.Y));
                } // Case 2:  Neither point is in between or at the plane, skip these points
                else if (controlPoint0.Z < elevation && controlPoint1.Z < elevation ||
                    (controlPoint0.Z > elevation && controlPoint1.Z > elevation))
                {
                    continue;
                } // Case 3:  The segment crosses the elevation, compute the segment point at the plane, store it in the list
                else
                {
                    // Linear interpolation along the edge. For example, take p0 = (0, 0, 0) and p1
                    // = (600, 0, 3000) at elevation 1000. The fraction is 1000 / 3000 = 1/3, which
                    // gives x = 200.
                    double x = ((controlPoint1.X - controlPoint0.X) * (elevation - controlPoint0.Z) / (controlPoint1.Z - controlPoint0.Z)) + controlPoint0.X;
                    double y = ((controlPoint1.Y - controlPoint0.Y) * (elevation - controlPoint0.Z) / (controlPoint1.Z - controlPoint0.Z)) + controlPoint0.Y;
                    endPointsOnLine.Add(api.GeometryApi.NewPoint2D(x, y));
                }
            }

            // If we don't end up with more than 1 point after the above checks, don't construct a line segment
            if (endPointsOnLine.Count < 2)
            {
                return null;
            }

            // Sorting by X and then by Y puts the two ends of the intersection line first and
            // last, because all the points lie on one line.
            endPointsOnLine.Sort(Comparison);

            IIsmPoint2D startPoint = endPointsOnLine[0];
            IIsmPoint2D endPoint = endPointsOnLine[endPointsOnLine.Count - 1];

            // Check to see if we're looking at a "zero-length" line segment
            if (startPoint.Equals(endPoint))
            {
                return null;    // Can't create a line segment
            }
            IIsmLineSegment2D line = api.GeometryApi.NewLineSegment2D(startPoint, endPoint);

            // Interior points are checked against the current segment. A point whose ratio falls
            // outside 0..1 lies beyond an end, so the segment is stretched to reach it. The
            // segment is rebuilt each time so later ratios are measured against the stretched
            // line.
            for (int i = 1; i < endPointsOnLine.Count - 1; i++)
            {
                IIsmPoint2D testPoint = endPointsOnLine[i];
                double ratio = line.Ratio(testPoint);
                if (ratio < 0.0)
                {
                    startPoint = testPoint;
                    line = api.GeometryApi.NewLineSegment2D(startPoint, endPoint);
                }
                else if (ratio > 1.0)
                {
                    endPoint = testPoint;
                    line = api.GeometryApi.NewLineSegment2D(startPoint, endPoint);
                }
            }

            // We care that the resulting line segment has the same normal vector as the original boundary.
            // The normal vector to this line within the original plane should be the same as the normal vector
            // to the original boundary curve
            IIsmPoint3D curveNormalVector = ComputeNormalVector(curve);

            // The same is true here:  The normal vector to this line within the original plane should be the same 
            // as the normal vector to the original boundary curve
            IIsmPoint2D lineVector = line.Vector();
            // (-y, x) is the line direction rotated 90 degrees counter-clockwise, which gives the
            // left-hand normal of the segment in plan. For example, direction (1, 0) gives normal
            // (0, 1).
            IIsmPoint2D normalVector = api.GeometryApi.NewPoint2D(-lineVector.Y, lineVector.X);  // sign is for 2D rotation
            // Only the horizontal part of the boundary normal is compared. A negative dot product
            // means the left-hand normal points away from it.
            if (normalVector.DotProduct(api.GeometryApi.NewPoint2D(curveNormalVector.X, curveNormalVector.Y)) < 0.0)
            {
                // Swapping the ends reverses the direction, and so flips the left-hand normal to
                // agree with the boundary normal.
                line = api.GeometryApi.NewLineSegment2D(line.EndPoint, line.StartPoint);
            }
            return line;
        }

        // Given a boundary with inputs resulting in this boundary's generated, construct a new boundary
        // based on the previous boundary and new generative inputs.
        public static IIsmCurve3D ComputeNewSurfaceBoundary(IIsmCurve3D oldBoundary, double? avgThickness, IsmPlacementSurface? oldPlacement, double? oldAvgOffset, IsmPlacementSurface? newPlacement, double? newAvgOffset)
        {
            // Builds a new boundary by moving the old one along its own normal, so that the member
            // stays in place: the offset's change is taken back, and the change in placement
            // surface is scaled by the thickness.
            IIsmPoint3D normalVector = ComputeNormalVector(oldBoundary);

            // A missing thickness is taken as 500.0. A missing placement is taken as eDefault,
            // which counts as the top surface, and a missing offset as 0.0.
            double thickness = avgThickness ?? 500.0;
            IsmPlacementSurface oldPlace = oldPlacement ?? IsmPlacementSurface.eDefault;
            double oldOff = oldAvgOffset ?? 0.0;
            IsmPlacementSurface newPlace = newPlacement ?? IsmPlacementSurface.eDefault;
            double newOff = newAvgOffset ?? 0.0;

            double placeOffsetFromTop = GetPlacementOffsetFromTop(oldPlace);
            double newPlaceOffsetFromTop = GetPlacementOffsetFromTop(newPlace);
            // When neither the offset nor the placement changes, the same boundary instance is
            // returned and no new curve is built.
            if (newOff == oldOff && oldPlace == newPlace)
            {
                return oldBoundary;
            }
            // For example, with thickness 200, a move from the top surface (fraction 0) to the
            // bottom surface (fraction 1), and offsets unchanged, the distance is 200 * (0 - 1) =
            // -200. The sign is relative to the boundary normal, whose direction depends on the
            // order of the boundary points.
            double totalOffset = oldOff - newOff + (thickness * (placeOffsetFromTop - newPlaceOffsetFromTop));
            return OffsetCurve3D(oldBoundary, normalVector, totalOffset);
        }

        /// <summary>
        /// Returns the fraction of the thickness that lies between the top surface and the given
        /// placement surface. Centre gives 0.5 and bottom gives 1.0. Top, eDefault and any other
        /// value give 0.0.
        /// </summary>
        public static double GetPlacementOffsetFromTop(IsmPlacementSurface ismPlacement)
        {
            switch (ismPlacement)
            {
                case IsmPlacementSurface.eCenterSurface:
                    return 0.5;
                case IsmPlacementSurface.eBottomSurface:
                    return 1.0;
                case IsmPlacementSurface.eTopSurface:
                /* falls through */
                default:
                    break;
            }
            return 0.0;
        }

        // Compute and return the elevation range of a curve member.  Take into consideration the shape of the member
        // and its placement point.
        public static Range GetElevationRange(this IIsmCurveMember member)
        {
            double lengthFromTopFraction = 0.0;

            // A null placement point is read as eBottomCenter. eExistingPlacementPoint and any
            // value not listed keep the fraction at 0.0, the same as a top placement.
            switch (member.PlacementPoint ?? IsmSectionPlacementPoint.eBottomCenter)
            {
                case IsmSectionPlacementPoint.eTopLeft:
                case IsmSectionPlacementPoint.eTopCenter:
                case IsmSectionPlacementPoint.eTopRight:
                case IsmSectionPlacementPoint.eHorizontalLeft:
                case IsmSectionPlacementPoint.ePrecastHorizontalTopLeft:
                    lengthFromTopFraction = 0.0;
                    break;
                case IsmSectionPlacementPoint.eCenterLeft:
                case IsmSectionPlacementPoint.eCenter:
                case IsmSectionPlacementPoint.eCenterRight:
                case IsmSectionPlacementPoint.eCenterRectangular:
                case IsmSectionPlacementPoint.eVerticalCenter:
                case IsmSectionPlacementPoint.eCenterCircular:
                case IsmSectionPlacementPoint.eBarCenter:
                case IsmSectionPlacementPoint.eAssemblyCenter:
                case IsmSectionPlacementPoint.eBurnedInCenter:
                    lengthFromTopFraction = 0.5;
                    break;
                case IsmSectionPlacementPoint.eBottomLeft:
                case IsmSectionPlacementPoint.eBottomCenter:
                case IsmSectionPlacementPoint.eBottomRight:
                case IsmSectionPlacementPoint.ePrecastHorizontalBottomRight:
                case IsmSectionPlacementPoint.eHorizontalRight:
                    lengthFromTopFraction = 1.0;
                    break;
                case IsmSectionPlacementPoint.eExistingPlacementPoint:
                    /* falls through */
                default:
                    break;                    
            }
            
            // The height comes from the extent of the section's first shape only, so for a varying
            // section the start shape decides the height.
            IIsmShape2D shape = member.Section.GetFirstShape();
            Extent2D extent = IsmUtil.ComputeExtent(shape);

            double height = (extent.Top - extent.Bottom);

            // The range is taken at the start point's Z only. For example, with Z = 3000, a height
            // of 600 and a fraction of 1.0 (bottom), the range is 3000 - 0 = 3000 up to 3000 + 600 = 3600.
            return new Range(member.Location.StartPoint.Z - (height * (1.0 - lengthFromTopFraction)),
                             member.Location.StartPoint.Z + (height * lengthFromTopFraction));
        }

        public static IIsmShape2D GetFirstShape(this IIsmSection section)
        {
            // For a varying section, the first segment's start section is followed, recursively if
            // needed, until a constant section supplies the shape.
            IIsmVaryingSection varyingSection = section as IIsmVaryingSection;
            if (varyingSection != null)
            {
                IList<IIsmVaryingSectionSegment> segments = varyingSection.SegmentsInOrder;
                return GetFirstShape(segments[0].StartSection);
            }
            IIsmConstantSection constantSection = section as IIsmConstantSection;
            return constantSection.Shape;
        }

        // Compute and return the elevation range of a surface member.  Take into consideration the thickness
        // and offset of the member as well as the placement surface it's snapped to
        public static Range GetElevationRange(this IIsmSurfaceMember member)
        {
            // The Z of the boundary's start point stands for the whole boundary.
            double boundaryZ = member.GetPlanarBoundary().StartPoint.Z;
            double highZ = boundaryZ;
            double lowZ = boundaryZ;
            double offset = member.Offset ?? 0.0;
            double thickness = member.Thickness ?? 0.0;
            // A null placement is read as the top surface. eDefault returns null, so callers must
            // expect no range for it. Offset and thickness default to 0.0, which gives a
            // zero-height range at the boundary.
            switch (member.PlacementSurface ?? IsmPlacementSurface.eTopSurface)
            {
                case IsmPlacementSurface.eBottomSurface:
                    // For example, with bottom placement, boundary Z 3000, offset 0 and thickness
                    // 200, the range is 3000 to 3200.
                    lowZ = boundaryZ + offset;
                    highZ = lowZ + thickness;
                    break;
                case IsmPlacementSurface.eCenterSurface:
                    highZ = boundaryZ + offset + (thickness / 2.0);
                    lowZ = boundaryZ + offset - (thickness / 2.0);
                    break;
                case IsmPlacementSurface.eTopSurface:
                    highZ = boundaryZ + offset;
                    lowZ = highZ - thickness;
                    break;
                case IsmPlacementSurface.eDefault:
                    return null;
            }

            return new Range(lowZ, highZ);
        }

        /// <summary>
        /// A node is kept when any member attached to it is a column or a wall. A node with no
        /// members is not kept.
        /// </summary>
        public static bool KeepNode(this IIsmNode node) 
        {
            foreach (IIsmMember member in node.Members) 
            {
                if (IsColumn(member) || IsWall(member))
                {
                    return true;
                }
            }
            return false;
        }

        // Find the range for a wall or column's stories and elevation
        public static void GetConnectedStoryRanges(this IIsmMember member, IList<IIsmMember> connectedMembers, IIsmStory importStory,
            out Range importStoryRange, out IIsmStory belowStory, out Range belowStoryRange, out IIsmStory aboveStory, out Range aboveStoryRange)
        {
            importStoryRange = null;
            belowStory = null;
            belowStoryRange = null;
            aboveStory = null;
            aboveStoryRange = null;

            // The first pass gathers the elevations of every node on the import story into a
            // single range. It runs before the other stories are looked at, because they are
            // classified by whether they sit below or above this range's midpoint.
            foreach (IIsmNode node in member.Nodes) 
            {
                if (node.TouchesStory(importStory))
                {
                    Range nodeRange = new Range(node.Location.Z);
                    if (importStoryRange == null)
                    {
                        importStoryRange = nodeRange;
                    }
                    else
                    {
                        importStoryRange = importStoryRange.Union(nodeRange);
                    }
                }
            }

            // Import story wasn't found, something didn't work correctly
            if (importStoryRange == null)
            {
                return;
            }

            foreach (IIsmNode node in member.Nodes) 
            {
                if (node.Location == null) 
                {
                    continue;
                }

                // Each node may touch several stories, and every one of them except the import
                // story is considered.
                IList<IIsmStory> touchedStories = node.StoriesTouched();
                foreach (IIsmStory touchedStory in touchedStories)
                {
                    if (touchedStory == importStory) 
                    {
                        continue;
                    }

                    Range nodeRange = new Range(node.Location.Z);
                    // For each side, the story kept is the one whose node elevation is closest to
                    // the import story. A node whose elevation equals the import range's midpoint
                    // is assigned to neither side.
                    if (nodeRange.MidPoint < importStoryRange.MidPoint)
                    {
                        if (belowStoryRange == null || (nodeRange.MidPoint > belowStoryRange.MidPoint))
                        {
                            belowStory = touchedStory;
                            belowStoryRange = nodeRange;
                        }
                    }
                    else if (nodeRange.MidPoint > importStoryRange.MidPoint)
                    {
                        if (aboveStoryRange == null || (nodeRange.MidPoint < aboveStoryRange.MidPoint))
                        {
                            aboveStory = touchedStory;
                            aboveStoryRange = nodeRange;
                        }
                    }
                }
            }
        }

        public static IIsmStory FindStoryIncludingElevation(double elevation,
            IIsmStory importStory, Range importRange,
            IIsmStory belowStory, Range belowRange,
            IIsmStory aboveStory, Range aboveRange)
        {
            // The stories are checked in the order import, below, above. Where widened ranges
            // overlap, the import story wins, and then the story below.
            IIsmStory[] stories = new IIsmStory[] { importStory, belowStory, aboveStory };
            Range[] ranges = new Range[] { importRange, belowRange, aboveRange };

            for (int i = 0; i < ranges.Length; ++i)
            {
                if (stories[i] != null) 
                {
                    // Inset(-25.0) is applied before the test, so an elevation just outside a
                    // story's node range can still match it. A null story is skipped, but a
                    // non-null story must come with a non-null range.
                    Range widenedRange = ranges[i].Inset(-25.0);
                    if (widenedRange.Contains(elevation))
                    {
                        return stories[i];
                    }
                }
            }

            return null;
        }

        // Given a list of ISM objects, find one that has a matching name and return it
        public static T FindObjectByName<T>(string name, IList<T> list) where T : IIsmObject
        {
            foreach (T item in list)
            {
                // The name match uses string.Equals, so it is case-sensitive. The first match
                // wins, and the result is default(T), or null, when nothing matches.
                if (item.Name.Equals(name))
                {
                    return item;
                }
            }
            return default(T);
        }

        // Calls the above function to find a story in the model by its name
        public static IIsmStory FindStoryByName(this IIsmModel model, string name)
        {
            return FindObjectByName(name, model.GetStories());
        }

        // Calls the above function to find a sub structure in the model by its name.
        public static IIsmSubStructure FindSubStructureByName(this IIsmModel model, string name)
        {
            return FindObjectByName(name, model.GetSubStructures());
        }

        public static void KeepColumnEndFixities(IIsmPoint3D startPoint, IIsmPoint3D endPoint, IIsmStory end1Story, IIsmStory end2Story, 
                            IIsmStory belowStory, IIsmStory aboveStory,
                            out bool keepEnd1Fixities, out bool keepEnd2Fixities)
        {
            // Which end is lower decides the pairing. The lower end is paired with the story below
            // and the higher end with the story above. An end keeps its fixities when it has its
            // own story, or when there is no neighbouring story on its side. Equal Z values take
            // the else branch.
            if (startPoint.Z < endPoint.Z)
            {
                keepEnd1Fixities = (end1Story != null || belowStory == null);
                keepEnd2Fixities = (end2Story != null || aboveStory == null);
            }
            else
            {
                keepEnd1Fixities = (end1Story != null || aboveStory == null);
                keepEnd2Fixities = (end2Story != null || belowStory == null);
            }
        }

        // Return true if this curve member is a beam
        public static bool IsBeam(this IIsmObject member)
        {
            IIsmCurveMember cMember = member as IIsmCurveMember;
            if (cMember != null)
            {
                IsmCurveMemberUse? use = cMember.Use;
                return IsmCurveMemberUse.eBeam == use;
            }
            return false;
        }

        // Return true if this curve member is a column
        public static bool IsColumn(this IIsmMember obj)
        {
            IIsmCurveMember cMember = obj as IIsmCurveMember;
            if (cMember != null)
            {
                IsmCurveMemberUse? use = cMember.Use;
                return IsmCurveMemberUse.eColumn == use;
            }
            return false;
        }

        // Return true if the surface member is a slab.
        public static bool IsSlab(this IIsmObject obj)
        {
            IIsmSurfaceMember sMember = obj as IIsmSurfaceMember;
            if (sMember != null)
            {
                IsmSurfaceMemberUse? use = sMember.Use;
                return IsmSurfaceMemberUse.eSlab == use;
            }
            return false;
        }

        // Return true if this surface member is a slab modifier (attached modifier)
        public static bool IsSlabModifier(this IIsmObject obj)
        {
            IIsmSurfaceMemberModifier smMember = obj as IIsmSurfaceMemberModifier;
            if (smMember != null)
            {
                return true;
            }
            return false;
        }

        // Return true if this surface member is a footing.
        public static bool IsFooting(this IIsmObject obj)
        {
            IIsmSurfaceMember sMember = obj as IIsmSurfaceMember;
            if (sMember != null)
            {
                IsmSurfaceMemberUse? use = sMember.Use;
                return (IsmSurfaceMemberUse.eIsolatedFooting == use);
            }
            return false;
        }

        // Return true if this surface member is a slab or footing.
        public static bool IsSlabOrFooting(this IIsmObject obj)
        {
            IIsmSurfaceMember sMember = obj as IIsmSurfaceMember;
            if (sMember != null)
            {
                IsmSurfaceMemberUse? use = sMember.Use;
                return ((IsmSurfaceMemberUse.eSlab == use) || (IsmSurfaceMemberUse.eIsolatedFooting == use));
            }
            return false;
        }

        // Return true if this surface is a wall
        public static bool IsWall(this IIsmMember member)
        {
            IIsmSurfaceMember sMember = member as IIsmSurfaceMember;
            if (sMember != null)
            {
                IsmSurfaceMemberUse? use = sMember.Use;
                return IsmSurfaceMemberUse.eWall == use;
            }
            return false;
        }

        // Functions to fetch ISM objects.  
        public static IList<IIsmMember> GetBeams(this IIsmModel model)
        {
            return GetBeams(model.GetCurveMembers());
        }

        public static IList<IIsmMember> GetBeams<T>(IList<T> memberList) where T : IIsmMember
        {
            List<IIsmMember> beams = new List<IIsmMember>();
            foreach (T member in memberList)
            {
                if (IsBeam(member))
                {
                    beams.Add(member);
                }
            }
            return beams;
        }

        public static IList<IIsmMember> GetColumns(this IIsmModel model)
        {
            List<IIsmMember> columns = new List<IIsmMember>();
            // Each element is cast to IIsmCurveMember in the foreach.
            foreach (IIsmCurveMember cMember in model.GetCurveMembers())
            {
                if (IsColumn(cMember))
                {
                    columns.Add(cMember);
                }
            }
            return columns;
        }

        public static IList<IIsmMember> GetSlabMatAndFootings(this IIsmModel model)
        {
            return GetSlabMatAndFootings(model.GetSurfaceMembers());
        }

        public static IList<IIsmMember> GetSlabMatAndFootings<T>(IList<T> memberList) where T : IIsmMember
        {
            List<IIsmMember> slabsAndFootings = new List<IIsmMember>();
            foreach (T member in memberList)
            {
                if (IsSlabOrFooting(member))
                {
                    slabsAndFootings.Add(member);
                }
            }
            return slabsAndFootings;
        }

        public static IList<IIsmMember> GetWalls(this IIsmModel model)
        {
            List<IIsmMember> walls = new List<IIsmMember>();
            // Each element is cast to IIsmSurfaceMember in the foreach.
            foreach (IIsmSurfaceMember sMember in model.GetSurfaceMembers())
            {
                if (IsWall(sMember))
                {
                    walls.Add(sMember);
                }
            }
            return walls;
        }

        public static IList<IIsmMember> GetMembersOnStory(IIsmStory story, IList<IIsmMember> memberList)
        {
            List<IIsmMember> storyMembers = new List<IIsmMember>();
            foreach (IIsmMember member in memberList)
            {
                // Stories are compared by reference.
                if (member.Story == story)
                {
                    storyMembers.Add(member);
                }
            }
            return storyMembers;
        }

        // Get a list of all the Concept members (slabs, footings, walls, beams, columns)
        public static IList<IIsmMember> GetConceptMembers(this IIsmModel model)
        {
            // Surface members are added before curve members, and each group keeps the model's
            // order.
            List<IIsmMember> members = new List<IIsmMember>();
            foreach (IIsmSurfaceMember sMember in model.GetSurfaceMembers())
            {
                if (IsSlabOrFooting(sMember) || IsWall(sMember))
                {
                    members.Add(sMember);
                }
            }

            foreach (IIsmCurveMember cMember in model.GetCurveMembers())
            {
                if (IsBeam(cMember) || IsColumn(cMember))
                {
                    members.Add(cMember);
                }
            }

            return members;
        }

        // Given a list of members, get a count of the different members
        public static void CountMemberTypes(IList<IIsmMember> memberList, out uint numBeams, out uint numCols, out uint numSlabs, out uint numWalls)
        {
            numBeams = 0;
            numCols = 0;
            numSlabs = 0;
            numWalls = 0;

            // A null list leaves all counts at zero.
            if (memberList == null)
            {
                return;
            }

            foreach (IIsmMember member in memberList)
            {
                // The else-if chain counts each member at most once. Footings are counted with the
                // slabs, and members of any other use are not counted.
                if (IsBeam(member))
                {
                    numBeams++;
                }
                else if (IsColumn(member))
                {
                    numCols++;
                }
                else if (IsSlabOrFooting(member))
                {
                    numSlabs++;
                }
                else if (IsWall(member))
                {
                    numWalls++;
                }
            }
        }

        // Given a member, return the range of its location elevation
        public static Range GetElevationRange(this IIsmMember member)
        {
            // Only slabs, footings and beams have a range. Columns, walls and other members return
            // null.
            if (IsSlabOrFooting(member))
            {
                return (member as IIsmSurfaceMember).GetElevationRange();
            }

            if (IsBeam(member))
            {
                return (member as IIsmCurveMember).GetElevationRange();
            }

            return null;
        }

        public static Range GetMemberListElevationRange(IList<IIsmMember> memberList)
        {
            Range totalRange = null;
            foreach (IIsmMember member in memberList)
            {
                Range memberRange = GetElevationRange(member);
                // Members with no range contribute a null to the union.
                totalRange = Range.Union(totalRange, memberRange);
            }
            return totalRange;
        }

        // Return true if the trimmed surface is horizontal.
        public static bool IsHorizontal(this IIsmTrimmedSurface3D surface)
        {
            // A horizontal plane has a vertical normal, so the test is swapped on purpose. The
            // surface must be planar, or the cast throws.
            IIsmPlane3D plane = (IIsmPlane3D)surface.Surface;
            return IsVertical(plane.NormalVector);
        }

        // Return true if the trimmed surface is vertical.
        public static bool IsVertical(this IIsmTrimmedSurface3D surface)
        {
            // A vertical plane has a horizontal normal.
            IIsmPlane3D plane = (IIsmPlane3D)surface.Surface;
            return IsHorizontal(plane.NormalVector);
        }

        // Given a list of objects, return the list of unique objects.
        public static IList<IIsmObject> GetUniqueObjects<T>(IList<T> objList) where T : IIsmObject
        {
            // Objects are keyed by Id, so a later object with the same Id replaces an earlier one.
            // Output order follows the dictionary's enumeration, not the input.
            Dictionary<string, IIsmObject> objIds = new Dictionary<string, IIsmObject>();
            foreach (T obj in objList)
            {
                objIds[obj.Id] = obj;
            }

            return new List<IIsmObject>(objIds.Values);
        }

        // Given a list of objects, return the list of unique Ids
        public static IList<string> GetObjectIds(IList<IIsmObject> objList)
        {
            return (from n in objList select n.Id).ToList();
        }

        // Given a 3D vector, return whether or not it's horizontal.
        public static bool IsHorizontal(this IIsmPoint3D direction)
        {
            IIsmPoint3D vector = direction.UnitVector();
            // The vector is normalised first, so its length does not matter. Only |Z| ≤ 0.0001 is
            // required.
            return ToleranceEquals(vector.Z, 0.0, cDirectionTolerance);
        }

        // Given a 3D vector, return whether or not it's vertical
        public static bool IsVertical(this IIsmPoint3D direction)
        {
            IIsmPoint3D vector = direction.UnitVector();
            // Both up and down directions count as vertical.
            return ToleranceEquals(vector.X, 0.0, cDirectionTolerance) &&
                   ToleranceEquals(vector.Y, 0.0, cDirectionTolerance) &&
                   (ToleranceEquals(vector.Z, 1.0, cDirectionTolerance) ||
                    ToleranceEquals(vector.Z, -1.0, cDirectionTolerance));
        }

        // Given a 3D vector, return whether or not it's parallel to another vector, e.g. return
        // true if they're pointing in the same direction or the opposite direction
        public static bool IsParallel(this IIsmPoint3D dir1, IIsmPoint3D dir2)
        {
            // The absolute value makes opposite directions count as parallel. Both vectors must
            // already be unit length, because the dot product is not normalised here.
            return ToleranceEquals(Math.Abs(dir1.DotProduct(dir2)), 1.0, cDirectionTolerance);
        }

        // Given a 3D curve, return whether or not it's horizontal.
        public static bool IsHorizontal(this IIsmCurve3D curve)
        {
            // Every control point must be within 1.0 of the start point's Z. Points between
            // control points of a non-polyline curve are not checked.
            double testZ = curve.StartPoint.Z;
            foreach (IIsmPoint3D point in curve.ControlPoints())
            {
                if (!ToleranceEquals(point.Z, testZ, cHorizontalTolerance))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool deprecated_IsBoundaryVertical(IIsmCurve3D boundary)
        {
            if (!boundary.IsPlanar(cHorizontalTolerance))
            {
                return false;
            }

            IList<IIsmPoint3D> controlPoints = boundary.ControlPoints();
            if (controlPoints == null || controlPoints.Count < 3)
            {
                return false;
            }

            IIsmPoint3D firstPoint = controlPoints[0];
            IIsmPoint3D secondPoint = null;

            int iter = 1;
            for (; iter < controlPoints.Count; iter++)
            {
                if (!controlPoints[iter].Equals(firstPoint))
                {
                    secondPoint = controlPoints[iter];
                    break;
                }
            }
            if (null == secondPoint)     // All points are the same
            {
                return false;
            }

            // The first point, the first distinct point and the first point not collinear with
            // them define the plane. If all the points are collinear, the result is false.
            IIsmPoint3D vector1 = secondPoint.Minus(firstPoint);
            for (; iter < controlPoints.Count; iter++)
            {
                IIsmPoint3D vector2 = controlPoints[iter].Minus(firstPoint);
                IIsmPoint3D norm = vector2.CrossProduct(vector1);
                if (norm.X != 0.0 || norm.Y != 0.0 || norm.Z != 0.0)
                {
                    return Math.Abs(norm.UnitVector().Z) < 0.00001;
                }
            }
            return false;
        }

        // Given a 2D shape, compute and return its extent
        public static Extent2D ComputeExtent(this IIsmShape2D shape)
        {
            // For a multi-surface, the extents of all its surfaces are united, and the first
            // surface is assumed to exist. Shape types not listed return null.
            switch (shape.ShapeType)
            {
                case IsmShape2DType.eMultiSurface:
                    IIsmMultiSurface2D multiSurface = shape as IIsmMultiSurface2D;
                    Extent2D multiExtent = ComputeExtent(multiSurface.Surface(0));
                    for (int i = 1; i < multiSurface.SurfaceCount; ++i)
                    {
                        multiExtent = multiExtent.Union(ComputeExtent(multiSurface.Surface(i)));
                    }
                    return multiExtent;

                case IsmShape2DType.eUndefined:
                    throw new Exception("Unexpected shape type");
                case IsmShape2DType.eSurface:
                    IIsmSurface2D surface = shape as IIsmSurface2D;
                    return ComputeExtent(surface.Perimeter);
            }
            return null;
        }

        // Given a 3D curve, compute and return its extent object
        private static Extent3D ComputeExtent(this IIsmCurve3D curve)
        {
            // The bounds start from the start point and grow with every control point.
            double minX = curve.StartPoint.X, minY = curve.StartPoint.Y, minZ = curve.StartPoint.Z;
            double maxX = curve.StartPoint.X, maxY = curve.StartPoint.Y, maxZ = curve.StartPoint.Z;
            foreach (IIsmPoint3D p in curve.ControlPoints())
            {
                minX = Math.Min(minX, p.X);
                minY = Math.Min(minY, p.Y);
                minZ = Math.Min(minZ, p.Z);
                maxX = Math.Max(maxX, p.X);
                maxY = Math.Max(maxY, p.Y);
                maxZ = Math.Max(maxZ, p.Z);
            }

            return new Extent3D(minX, minY, minZ, maxX, maxY, maxZ);
        }

        // Given a 2D curve, compute and return its extent object
        private static Extent2D ComputeExtent(this IIsmCurve2D curve)
        {
            Extent2D extent = null;
            switch (curve.CurveType)
            {
                case IsmCurve2DType.eLineSegment:
                    IIsmLineSegment2D line = curve as IIsmLineSegment2D;
                    extent = new Extent2D(line.StartPoint, line.EndPoint);
                    break;
                case IsmCurve2DType.ePolyline:
                    IIsmPolyline2D polyline = curve as IIsmPolyline2D;
                    extent = new Extent2D(polyline.StartPoint, polyline.EndPoint);
                    // Only the inner points are added, because the start and end points already
                    // form the initial extent.
                    for (int i = 1; i < polyline.PointCount - 1; ++i)
                    {
                        extent = extent.AddPoint(polyline.Point(i));
                    }
                    break;
                case IsmCurve2DType.eCurveChain:
                    IIsmCurveChain2D curveChain = curve as IIsmCurveChain2D;
                    extent = ComputeExtent(curveChain.Curve(0));
                    for (int i = 1; i < curveChain.CurveCount; ++i)
                    {
                        extent = extent.Union(ComputeExtent(curveChain.Curve(i)));
                    }
                    break;
                case IsmCurve2DType.eCircularArc:
                    extent = ComputeCircularArcExtent(curve as IIsmCircularArc2D);
                    break;
                case IsmCurve2DType.eUndefined:
                    // An undefined curve gives a zero extent at the origin. Other unlisted curve
                    // types give null.
                    extent = new Extent2D(0.0, 0.0, 0.0, 0.0);
                    break;
            }

            return extent;
        }

        // Given a 2D circular arc, compute and return its extent object
        private static Extent2D ComputeCircularArcExtent(this IIsmCircularArc2D arc)
        {
            // Nice approximations for the math library angles
            double TwoPi = 2.0 * Math.PI;
            double Zero = 0.0;
            double HalfPi = Math.PI / 2.0;
            double Pi = Math.PI;
            double ThreeHalvesPi = 3.0 * Math.PI / 2.0;

            // Handle arcs that are circles
            if (arc.SweepAngle >= TwoPi || arc.SweepAngle <= -TwoPi)
            {
                return new Extent2D(arc.Center.X - arc.Radius, arc.Center.Y - arc.Radius,
                                    arc.Center.X + arc.Radius, arc.Center.Y + arc.Radius);
            }

            // Normalize angles between 0 and 2 PI
            double startAngle = NormalizeAngle(arc.StartAngle);
            // The sweep is added after normalising, so the end angle may exceed 2π, or fall below
            // 0 when the sweep is negative.
            double endAngle = startAngle + arc.SweepAngle;

            // handle negative sweep angles by normalizing them all
            if (endAngle < 0.0)
            {
                // Shifting both angles by 2π keeps the range non-negative without changing which
                // directions it covers.
                startAngle += TwoPi;
                endAngle += TwoPi;
            }

            Range angleRange = new Range(startAngle, endAngle);

            // Normalize the arc's angle range to account for arcs that go between 0 - TwoPi
            Extent2D arcExtent = new Extent2D(arc.StartPoint, arc.EndPoint);

            // Test to see if the angleRange covers angle 0 or TwoPi
            if (angleRange.Contains(Zero) || angleRange.Contains(Zero + TwoPi))
            {
                arcExtent = arcExtent.AddPoint(arc.Center.X + arc.Radius, arc.Center.Y);
            }
            if (angleRange.Contains(HalfPi) || angleRange.Contains(HalfPi + TwoPi))
            {
                arcExtent = arcExtent.AddPoint(arc.Center.X, arc.Center.Y + arc.Radius);
            }
            if (angleRange.Contains(Pi) || angleRange.Contains(Pi + TwoPi))
            {
                arcExtent = arcExtent.AddPoint(arc.Center.X - arc.Radius, arc.Center.Y);
            }
            if (angleRange.Contains(ThreeHalvesPi) || angleRange.Contains(ThreeHalvesPi + TwoPi))
            {
                arcExtent = arcExtent.AddPoint(arc.Center.X, arc.Center.Y - arc.Radius);
            }

            return arcExtent;
        }

        /// <summary>
        /// Maps an angle into [0, 2π). For example, -π/2 becomes 3π/2, and 5π/2 becomes π/2.
        /// </summary>
        private static double NormalizeAngle(double angle)
        {
            double TwoPi = 2.0 * Math.PI;

            if (angle >= TwoPi)
            {
                angle %= TwoPi;
            }
            if (angle < 0)
            {
                angle += TwoPi;
            }
            return angle;
        }

        /// <summary>
        /// The normal is the cross product of two vectors from the first point: one to the first
        /// distinct point, and one to the first later point not collinear with them. The traversal
        /// direction of the points therefore sets its sign. A zero vector is returned when all the
        /// points are equal or collinear.
        /// </summary>
        public static IIsmPoint3D ComputeNormalVector(this IIsmCurve3D curve)
        {
            IList<IIsmPoint3D> controlPoints = curve.ControlPoints();
            IIsmPoint3D firstPoint = controlPoints[0];
            IIsmPoint3D secondPoint = firstPoint;

            int iter = 1;
            for (; iter < controlPoints.Count; iter++)
            {
                secondPoint = controlPoints[iter];
                if (!secondPoint.Equals(firstPoint))
                {
                    break;
                }
            }
            IIsmPoint3D vector1 = secondPoint.Minus(firstPoint);
            for (; iter < controlPoints.Count; iter++)
            {
                IIsmPoint3D vector2 = controlPoints[iter].Minus(firstPoint);
                IIsmPoint3D norm = vector1.CrossProduct(vector2);
                if (norm.X != 0.0 || norm.Y != 0.0 || norm.Z != 0.0)
                {
                    return norm.UnitVector();
                }
            }
            return firstPoint.Times(0.0);
        }

        public static IIsmCurve3D OffsetCurve3D(this IIsmCurve3D curve, IIsmPoint3D direction, double distance)
        {
            // A zero distance returns the same instance. Any other distance always produces a new
            // polyline through the moved control points, whatever the input curve type was.
            if (0.0 == distance)
            {
                return curve;
            }

            IIsmPoint3D[] points = new IIsmPoint3D[curve.ControlPointCount];

            // The direction is normalised here, so only its orientation matters. A zero direction
            // vector cannot be normalised.
            IIsmPoint3D offset = direction.UnitVector().Times(distance);
            for (int i = 0; i < curve.ControlPointCount; ++i)
            {
                points[i] = curve.ControlPoint(i).Plus(offset);
            }

            return IsmEntryPoint.GetIsmApi().GeometryApi.NewPolyline3D(points);
        }

        // Compares two doubles as equal if they are within an epsilon of each other.
        public static bool ToleranceEquals(double val1, double val2, double absTol)
        {
            double diff = val1 - val2;
            // The bounds are inclusive. A difference of exactly absTol counts as equal.
            return diff >= -absTol && diff <= absTol;
        }

        /// <summary>
        /// Orders points by X and then by Y, using exact comparisons with no tolerance.
        /// </summary>
        public static int Comparison(IIsmPoint2D a, IIsmPoint2D b)
        {
            if (a.X < b.X)
            {
                return -1;
            }
            if (a.X > b.X)
            {
                return 1;
            }

            if (a.Y < b.Y)
            {
                return -1;
            }
            if (a.Y > b.Y)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Computes a string hash here rather than calling string.GetHashCode, so the result
        /// depends only on this code. The string is read four characters at a time. Each pair of
        /// characters is packed into one int, the first in the low 16 bits, and the two pairs feed
        /// two separate accumulators. A missing character counts as 0.
        /// </summary>
        public static int TraditionalHashCode(string theString)
        {
            int i = 0;
            int hash1 = 352654597;
            int hash2 = hash1;
            int remaining = theString.Length;
            while (remaining > 0)
            {
                int char1 = theString[i];
                int char2;
                if (i + 1 >= theString.Length)
                {
                    char2 = 0;
                }
                else
                {
                    char2 = theString[i + 1];
                }
                int pair1 = char1 + (char2 << 16);
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27) ^ pair1);
                // When two or fewer characters remain, the loop stops after the first accumulator,
                // so the second one is only updated for strings that reach a third character.
                if (remaining <= 2)
                {
                    break;
                }
                int char3 = theString[i + 2];
                int char4;
                if (i + 3 >= theString.Length)
                {
                    char4 = 0;
                }
                else
                {
                    char4 = theString[i + 3];
                }
                int pair2 = char3 + (char4 << 16);
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27) ^ pair2);
                i += 4;
                remaining -= 4;
            }
            // The two accumulators are combined at the end. Integer overflow wraps, unless checked
            // arithmetic is enabled. An empty string skips the loop.
            return hash1 + hash2 * 1566083941;
        }

        // Project the 3D point down to a 2D point by ignoring the Z ordinate
        public static IIsmPoint2D To2D(this IIsmPoint3D point3D)
        {
            return IsmEntryPoint.GetIsmApi().GeometryApi.NewPoint2D(point3D.X, point3D.Y);
        }

        // Project a list of points down to a list of 2D points
        public static IList<IIsmPoint2D> To2D(this IList<IIsmPoint3D> pointList3D)
        {
            return (from n in pointList3D select IsmUtil.To2D(n)).ToList();
        }

        // Project the 3D line segment down to a 2D line by projecting both endpoints
        public static IIsmLineSegment2D To2D(this IIsmLineSegment3D line3D)
        {
            return IsmEntryPoint.GetIsmApi().GeometryApi.NewLineSegment2D(line3D.StartPoint.To2D(), line3D.EndPoint.To2D());
        }

        // Project the 3D polyline down to a 2D polyline by projecting all its points
        public static IIsmPolyline2D To2D(IIsmPolyline3D polyline3D)
        {
            List<IIsmPoint2D> controlPoints = new List<IIsmPoint2D>();
            for (int i = 0; i < polyline3D.PointCount; i++)
            {
                controlPoints.Add(polyline3D.Point(i).To2D());
            }

            return IsmEntryPoint.GetIsmApi().GeometryApi.NewPolyline2D(controlPoints.ToArray());
        }

        // Turn the 2D point into a 3D point by setting its Z value.
        public static IIsmPoint3D To3D(this IIsmPoint2D point2D, double z)
        {
            return IsmEntryPoint.GetIsmApi().GeometryApi.NewPoint3D(point2D.X, point2D.Y, z);
        }

        // Turn the 2D line segment into a 3D line segment by setting its Z values.
        public static IIsmLineSegment3D To3D(IIsmLineSegment2D line2D, double z)
        {
            return IsmEntryPoint.GetIsmApi().GeometryApi.NewLineSegment3D(line2D.StartPoint.To3D(z), line2D.EndPoint.To3D(z));
        }

        // Turn the 2D polyline into a 3D polyline by setting all its Z values.
        public static IIsmPolyline3D To3D(IIsmPolyline2D polyline2D, double z)
        {
            List<IIsmPoint3D> controlPoints = new List<IIsmPoint3D>();
            for (int i = 0; i < polyline2D.PointCount; i++)
            {
                controlPoints.Add(polyline2D.Point(i).To3D(z));
            }

            return IsmEntryPoint.GetIsmApi().GeometryApi.NewPolyline3D(controlPoints.ToArray());
        }

        // If the curve is already a polyline, return it.
        // Otherwise create a polyline by calling IsmCurve2D.ToPolyline
        public static IIsmPolyline2D ToPolyline(this IIsmCurve2D curve2D)
        {
            // An existing polyline is returned as the same instance. Other curves are approximated
            // to within cPolygonToleranceMM.
            if (IsmCurve2DType.ePolyline == curve2D.CurveType)
            {
                return curve2D as IIsmPolyline2D;
            }
            return curve2D.ToPolyline(cPolygonToleranceMM);
        }

        // If the curve is already a polyline, return it.
        // Otherwise create a polyline by calling IsmCurve3D.ToPolyline
        public static IIsmPolyline3D ToPolyline(this IIsmCurve3D curve3D)
        {
            if (IsmCurve3DType.ePolyline == curve3D.CurveType)
            {
                return curve3D as IIsmPolyline3D;
            }
            return curve3D.ToPolyline(cPolygonToleranceMM);
        }
        #endregion  // Public Functions

        #region Perp Rebar Functions

        public static double GetDefaultPerpendicularRebarWidth()
        {
            return 200.0;
        }

        public static double GetPerpendicularRebarWidth<T>(this T rebar)
        {
            return GetPerpendicularRebarWidth<T>(rebar, IsmUtil.GetDefaultPerpendicularRebarWidth());
        }

        public static double GetPerpendicularRebarWidth<T>(this T rebar, double defaultWidth)
        {
            // Only open U ties and rectangle ties carry a width. Any other type, or a null width,
            // gives defaultWidth, which is 200.0 by default.
            if (rebar is IIsmOpenUTieRebar)
            {
                IIsmOpenUTieRebar openUTieRebar = rebar as IIsmOpenUTieRebar;
                return openUTieRebar.Width ?? defaultWidth;
            }
            else if (rebar is IIsmRectangleTieRebar)
            {
                IIsmRectangleTieRebar rectangleTieRebar = rebar as IIsmRectangleTieRebar;
                return rectangleTieRebar.Width ?? defaultWidth;
            }
            return defaultWidth;
        }

        // Return the list without any perpendicular rebar
        public static IList<IIsmObject> RemovePerpendicularRebar(this IList<IIsmObject> list)
        {
            return (from n in list where !(n is IIsmPerpendicularRebar) select n).ToList();
        }
        #endregion
    }
}
