/*
 * Reads ISM models back through filter classes loaded from IsmFilters.dll and checks which
 * objects, properties and names come back. It then exercises the IsmUtil extension helpers on the
 * small model built by IsmTestHost. The filter tests pass the filter's full type name and an
 * initializer string. They either round-trip that model through a temporary repository or read the
 * two-story data file directly. Names are compared through IsmTestHost.Names, which sorts them, so
 * the expected lists are written in sorted order. Coordinates and ranges are compared with the
 * Tolerant comparer at 1e-9.
 */
using System;
using System.IO;
using System.Linq;
using Bentley.Structural.Concept;
using Bentley.Structural.Ism.Api_4_0;
using Xunit;

namespace Tests.Ism
{
    public class IsmFiltersTests
    {
        /// <summary>
        /// The two-story repository is read from the data folder under the test output directory.
        /// </summary>
        static readonly string TwoStoryModel = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Ism", "TwoStoryModel.xml");

        [Fact]
        public void StoriesOnlyFilterKeepsStoriesAndPhysicalMembers()
        {
            // An empty initializer is passed. The expected names hold the two stories and two
            // nulls, which the ordering puts first, so the slab and the concrete do not come back
            // and the beam and column lose their names.
            var model = IsmTestHost.RoundTrip(IsmTestHost.SmallModel(), IsmTestHost.FiltersPath, typeof(StoriesOnlyFilter).FullName, "");

            // The members keep only their locations.
            Assert.Equal(new[] { null, null, "Level 1", "Level 2" }, IsmTestHost.Names(model.GetObjects()));
            // The story elevations of 3 and 6 come through unchanged.
            Assert.Equal(new[] { 3.0, 6.0 }, model.GetStories().Select(s => s.ReferenceElevation.Value).OrderBy(e => e));
            // Beam B1 runs from (0,0,3) to (6,0,3) and column C1 from (0,0,0) to (0,0,3), so
            // lengths 6 and 3 show both curve members kept their geometry.
            Assert.Equal(new[] { 3.0, 6.0 }, model.GetCurveMembers().Select(m => m.Location.Length).OrderBy(l => l));
            Assert.All(model.GetCurveMembers(), m => Assert.Equal(new[] { IsmPropName.Location }, m.DefinedProperties()));
        }

        // The two-story model holds concrete beams B1 (Level 1) and B2 (Level 2), a steel beam, columns C1
        // (Base to Level 1) and C2 (Level 1 to Level 2), slabs SL1 and SL2, wall W1 (Base to Level 1),
        // perpendicular rebar on B1 and B2, five load cases, a load on SL1 and one on B1.
        [Theory]
        [InlineData("InfoOnly KeepSupportMembers", "B1 B2 C1 C2 SL1 SL2 W1", "Base,Level 1,Level 2", "Dead with self weight,Live", "R1 R2", true)]
        [InlineData("CreateConcept id:{s1}", "B1 SL1", "Level 1", "Dead with self weight,Live", "R1", false)]
        [InlineData("FilterByLevel name:\"Level 1\" IncludeSupportMembers IncludeOnlyBalanceLoadCases", "B1 C1 C2 SL1 W1", "Level 1", "Dead with self weight,Fixed,Live", "R1", false)]
        public void StandardConceptFilterKeepsTheConceptOfTheStory(string initializer, string members, string stories, string loadCases, string rebars, bool nodes)
        {
            // Each row passes a different initializer to StandardConceptFilter; the expected
            // strings are already sorted and are split on spaces or commas.
            var model = IsmTestHost.Api().ReadRepositoryWithoutUi(TwoStoryModel, IsmTestHost.FiltersPath, typeof(StandardConceptFilter).FullName, initializer);

            Assert.Equal(members.Split(' '), IsmTestHost.Names(model.GetObjects().OfType<IIsmMember>()));
            Assert.Equal(stories.Split(','), IsmTestHost.Names(model.GetStories()));
            Assert.Equal(loadCases.Split(','), IsmTestHost.Names(model.GetLoadCases()));
            // In every row only the load named Slab load is left, even though B1 is kept in all
            // three rows.
            Assert.Equal(new[] { "Slab load" }, IsmTestHost.Names(model.GetObjects().OfType<IIsmLoad>()));
            Assert.Equal(rebars.Split(' '), IsmTestHost.Names(model.GetObjects().OfType<IIsmRebar>()));
            // Only the InfoOnly row keeps nodes.
            Assert.Equal(nodes, model.GetNodes().Count > 0);
            // Only the C30 concrete remains in each row.
            Assert.Equal(new[] { "C30" }, IsmTestHost.Names(model.GetConcretes()));
            // W1 is absent in the CreateConcept row; where it is kept, it must carry no bending
            // behavior.
            var wall = model.GetSurfaceMembers().SingleOrDefault(m => m.Name == "W1");
            Assert.True(wall == null || wall.BendingBehavior == null);
        }

        [Fact]
        public void IsmUtilClassifiesMeasuresAndConverts()
        {
            var api = IsmTestHost.Api();
            var model = IsmTestHost.SmallModel();
            var beam = model.GetCurveMembers().Single(m => m.Name == "B1");
            var column = model.GetCurveMembers().Single(m => m.Name == "C1");
            var slab = model.GetSurfaceMembers().Single();
            // A 0.6 by 0.3 rectangular section placed at its middle centre gives the beam, which
            // lies at elevation 3, a known depth for the elevation ranges below.
            var section = model.AddParametricSection(null, IsmParametricShapeKind.Rectangle);
            section.SetSolidRectangleDimensions(0.6, 0.3);
            beam.Section = section;
            beam.PlacementPoint = IsmSectionPlacementPoint.MiddleCenter;

            // Classification.
            Assert.Equal(new[] { true, false, true, false, false }, new[] { beam.IsBeam(), column.IsBeam(), column.IsColumn(), slab.IsWall(), slab.IsFooting() });
            // As a footing the slab counts as slab-or-footing but no longer as a slab; the next
            // assignment turns it back so the lists below include S1.
            slab.Use = IsmSurfaceMemberUse.Footing;
            Assert.True(slab.IsFooting() && slab.IsSlabOrFooting() && !slab.IsSlab());
            slab.Use = IsmSurfaceMemberUse.Slab;
            Assert.Equal(new[] { "B1" }, IsmTestHost.Names(model.GetBeams()));
            Assert.Equal(new[] { "C1" }, IsmTestHost.Names(model.GetColumns()));
            Assert.Equal(new[] { "B1", "C1", "S1" }, IsmTestHost.Names(model.GetConceptMembers()));

            // Elevation ranges: a beam around its centre placement point, a slab above its bottom placement surface.
            Range beamRange = beam.GetElevationRange();
            // The section's 0.6 depth is centred on the line at 3, giving 3 - 0.3 = 2.7 to 3 + 0.3
            // = 3.3.
            Assert.Equal(new[] { 2.7, 3.3 }, new[] { beamRange.Min, beamRange.Max }, new Tolerant());
            // A beam placed by its top hangs below its line.
            beam.PlacementPoint = IsmSectionPlacementPoint.TopCenter;
            beamRange = beam.GetElevationRange();
            // With the top on the line the whole 0.6 lies below it: 3.0 - 0.6 = 2.4 to 3.0.
            Assert.Equal(new[] { 2.4, 3.0 }, new[] { beamRange.Min, beamRange.Max }, new Tolerant());
            beam.PlacementPoint = IsmSectionPlacementPoint.MiddleCenter;
            slab.PlacementSurface = IsmPlacementSurface.Bottom;
            Range slabRange = slab.GetElevationRange();
            // The slab is 0.2 thick with its bottom at 3, so it spans 3.0 to 3.2.
            Assert.Equal(new[] { 3.0, 3.2 }, new[] { slabRange.Min, slabRange.Max }, new Tolerant());
            // The column has no section, and its range is null.
            Assert.Null(IsmUtil.GetElevationRange((IIsmMember)column));
            Range all = IsmUtil.GetMemberListElevationRange(new IIsmMember[] { beam, slab, column });
            // The column's null range is left out, and the slab's 3.0 to 3.2 lies inside the
            // beam's 2.7 to 3.3, so the beam's range is the result.
            Assert.Equal(new[] { 2.7, 3.3 }, new[] { all.Min, all.Max }, new Tolerant());

            // Story search.
            Assert.Equal("Level 2", model.FindStoryByName("Level 2").Name);
            Assert.Null(model.FindStoryByName("Roof"));
            var level1 = model.FindStoryByName("Level 1");
            // Elevation 3.2 finds Level 1 from a Range at 3.0, while 40.0 finds no story.
            Assert.Same(level1, IsmUtil.FindStoryIncludingElevation(3.2, level1, new Range(3.0), null, null, null, null));
            Assert.Null(IsmUtil.FindStoryIncludingElevation(40.0, level1, new Range(3.0), null, null, null, null));

            // Directions and surfaces.
            Assert.True(api.GeometryApi.NewPoint3D(2, 1, 0).IsHorizontal() && api.GeometryApi.NewPoint3D(0, 0, -3).IsVertical());
            Assert.True(beam.Location.IsHorizontal() && !column.Location.IsHorizontal() && slab.Location.IsHorizontal());
            // Opposite directions count as parallel.
            Assert.True(IsmUtil.IsParallel(api.GeometryApi.NewPoint3D(1, 0, 0), api.GeometryApi.NewPoint3D(-1, 0, 0)));

            // Extents, normals and offsets.
            Extent2D extent = section.Shape.ComputeExtent();
            // The extent is centred on the origin: the 0.3 width spans -0.15 to 0.15 and the 0.6
            // depth -0.3 to 0.3.
            Assert.Equal(new[] { -0.15, -0.3, 0.15, 0.3 }, new[] { extent.Left, extent.Bottom, extent.Right, extent.Top }, new Tolerant());
            var boundary = slab.GetPlanarBoundary();
            // The slab corners run (0,0), (6,0), (6,6), (0,6), anticlockwise seen from above, so
            // the normal points up along +Z.
            var normal = boundary.ComputeNormalVector();
            Assert.Equal(new[] { 0.0, 0.0, 1.0 }, new[] { normal.X, normal.Y, normal.Z }, new Tolerant());
            // Offsetting 0.5 along that normal moves the boundary from elevation 3.0 to 3.5.
            var raised = boundary.OffsetCurve3D(normal, 0.5);
            Assert.Equal(3.5, raised.StartPoint.Z, 9);
            // A larger offset moves the boundary back, so the slab stays where it is.
            Assert.Equal(2.5, IsmUtil.ComputeNewSurfaceBoundary(boundary, 0.2, IsmPlacementSurface.eTopSurface, 0.0, IsmPlacementSurface.eTopSurface, 0.5).EndPoint.Z, 9);
            // A wall cut at mid height gives its plan line, turned to agree with the wall's normal (0, -1, 0).
            var wallBoundary = api.GeometryApi.NewClosedPolyline3D(new[] { IsmTestHost.Point(0, 0, 0), IsmTestHost.Point(4, 0, 0), IsmTestHost.Point(4, 0, 3), IsmTestHost.Point(0, 0, 3) });
            var cut = IsmUtil.ComputeCurve3DElevationIntersection(wallBoundary, 1.5);
            // The cut runs from x 4 back to x 0, both at y 0.
            Assert.Equal(new[] { 4.0, 0.0, 0.0, 0.0 }, new[] { cut.StartPoint.X, cut.StartPoint.Y, cut.EndPoint.X, cut.EndPoint.Y });

            // 2D and 3D conversion.
            var polyline2D = IsmUtil.To2D((IIsmPolyline3D)boundary);
            // The closed rectangle gives five points, one more than the four corners it was built
            // from, and point 2 is the (6,6) corner.
            Assert.Equal(5, polyline2D.PointCount);
            Assert.Equal(new[] { 6.0, 6.0 }, new[] { polyline2D.Point(2).X, polyline2D.Point(2).Y });
            var lifted = IsmUtil.To3D(polyline2D, 9.0);
            // Lifting the 2D outline to 9.0 must match the boundary raised 6.0 from its elevation
            // of 3.0.
            Assert.True(lifted.Equals(boundary.OffsetCurve3D(normal, 6.0), 0.0, 1e-9));
            // The beam is horizontal, so dropping it to 2D and lifting it to elevation 1 keeps its
            // length of 6.
            Assert.Equal(6.0, IsmUtil.To3D(IsmUtil.To2D((IIsmLineSegment3D)beam.Location), 1.0).Length, 9);
        }

        /// <summary>
        /// Compares doubles within 1e-9 for the coordinate and range assertions; the constant hash
        /// code keeps two values that differ by less than the tolerance from hashing apart.
        /// </summary>
        class Tolerant : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) { return Math.Abs(a - b) < 1e-9; }
            public int GetHashCode(double d) { return 0; }
        }
    }
}
