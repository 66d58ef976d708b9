/*
 * Calls Module1's rebar clustering and searching, its id-map and layout-line handling on
 * ManagedAppModelData, its object descriptions, member extents, surface axes, force components and
 * direction normalising, mostly on small models built in metres. Helpers make curve members
 * pointing up, 0.2-thick surface members, and perpendicular rebars with a layout path. ModelData
 * builds the engine's model data through its non-public constructor. IsmIds and SupportObjects
 * read the two id maps from either side: engine uid to ISM ids, and ISM id to engine objects.
 * Engine objects travel in AppObjectHandles passed by address, and the tests free those handles
 * with EngineObject.Free once they have been read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Bentley.Structural.Concept;
using Bentley.Structural.Ism.Api_4_0;
using Tests.Ism;
using Xunit;

namespace Tests.Concept
{
    // Module1's functions on ISM objects and the engine's id maps, called as the engine calls them,
    // on models that each test builds through the ISM stand-in.
    public unsafe class ModelObjectTests
    {
        /// <summary>
        /// Static and handed out by IsmTestHost, so unit settings made here or by other test
        /// classes stay on this api.
        /// </summary>
        static readonly IIsmApi Api = IsmTestHost.Api();

        // The lengths here are in metres; the api is shared with the other tests.
        public ModelObjectTests()
        {
            // xUnit builds a new instance for every test, so each test starts in metres and
            // radians whatever an earlier test left set.
            Api.SetApiUnits(IsmLengthUnit.Meter, IsmForceUnit.Newton, IsmMassUnit.Kilogram, IsmAngleUnit.Radian, IsmTemperatureUnit.Centigrade);
        }

        static IIsmLineSegment3D Line(double x0, double y0, double z0, double x1, double y1, double z1)
        {
            return Api.GeometryApi.NewLineSegment3D(x0, y0, z0, x1, y1, z1);
        }

        static IIsmPoint3D Point(double x, double y, double z) { return Api.GeometryApi.NewPoint3D(x, y, z); }

        static void AssertPoint(double x, double y, double z, IIsmPoint3D point)
        {
            // Compared to nine decimal places, since the results come out of floating-point vector
            // arithmetic.
            Assert.Equal(x, point.X, 9);
            Assert.Equal(y, point.Y, 9);
            Assert.Equal(z, point.Z, 9);
        }

        static T WithPath<T>(T rebar, IIsmCurve3D path) where T : IIsmPerpendicularRebar
        {
            // Returns the same rebar so a bar can be added and given its path in one expression.
            rebar.LayoutPath = path;
            return rebar;
        }

        static IIsmCurveMember CurveMember(IIsmModel model, string name, IsmCurveMemberUse use, IIsmLineSegment3D location)
        {
            IIsmCurveMember member = model.AddCurveMember(null);
            member.Name = name;
            member.Use = use;
            member.Location = location;
            member.Orientation = Point(0, 0, 1);
            return member;
        }

        static IIsmSurfaceMember SurfaceMember(IIsmModel model, IsmSurfaceMemberUse use, params IIsmPoint3D[] boundary)
        {
            IIsmSurfaceMember member = model.AddSurfaceMember(null);
            member.Use = use;
            member.SetPlanarBoundary(Api.GeometryApi.NewClosedPolyline3D(boundary));
            // 0.2 m thick; GetMemberExtents below shows how this thickness is placed against the
            // boundary.
            member.Thickness = 0.2;
            return member;
        }

        // The engine makes the model data (its constructor is the engine's) for one working model.
        internal static ManagedAppModelData ModelData(IIsmModel model)
        {
            // The constructor is non-public, so it is invoked through reflection. It receives the
            // model in both of its first two places, null in the third, and Export for both export
            // controls.
            return (ManagedAppModelData)Activator.CreateInstance(typeof(ManagedAppModelData), BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { model, model, null, ExportControl.Export, ExportControl.Export }, null);
        }

        // The map from an engine uid to ISM ids has no reader but the engine's.
        static IList<string> IsmIds(ManagedAppModelData modelData, EngineObject engineObject)
        {
            // Calls the non-public lookup with the object's uid. The ids come back in the order
            // they were mapped, and a uid whose mappings were removed gives an empty list rather
            // than null.
            return (IList<string>)typeof(ManagedAppModelData).GetMethod("TryGetIsmIdsFromCptUid", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(modelData, new object[] { engineObject.Uid });
        }

        static AppObjectHandle Slot(EngineObject engineObject)
        {
            AppObjectHandle slot;
            // Stores the object into the stack handle through its address. The copy returned is
            // later freed by the caller with EngineObject.Free.
            EngineObject.Store(&slot, engineObject);
            return slot;
        }

        // The engine objects mapped below and above the ISM object, read through fresh slots.
        static EngineObject[] SupportObjects(ManagedAppModelData modelData, string ismId)
        {
            AppObjectHandle below = new AppObjectHandle(), above = new AppObjectHandle();
            // The call fills the two handles. Each is read with EngineObject.From before Free
            // releases it, and a side with no mapping reads as null.
            modelData.GetRequiredCptSupportObjects(ismId, &below, &above);
            EngineObject[] found = { EngineObject.From(&below), EngineObject.From(&above) };
            EngineObject.Free(&below);
            EngineObject.Free(&above);
            return found;
        }

        [Fact]
        public void PerpendicularRebarsAreClusteredSearchedAndFound()
        {
            IIsmModel model = Api.CreateModel();
            IIsmCurveMember beam = CurveMember(model, "B1", IsmCurveMemberUse.Beam, Line(0, 0, 3, 6, 0, 3));
            var rectangle = WithPath(beam.AddRectangleTieRebar(null), Line(0, 0, 3, 6, 0, 3));
            var openU = WithPath(beam.AddOpenUTieRebar(null), Line(0, 2, 3, 6, 2, 3));
            // Straight bars join a cluster by their plan position, whatever their height.
            var onRectangle = WithPath(beam.AddStraightPerpendicularRebar(null), Line(0, 0, 2.9, 6, 0, 2.9));
            // This bar is 0.005 off the open U tie in y and 0.2 lower, yet it still joins that
            // tie's cluster.
            var onOpenU = WithPath(beam.AddStraightPerpendicularRebar(null), Line(0, 2.005, 2.8, 6, 2.005, 2.8));
            // At y = 5 no tie lies beneath this bar, so it ends up unmatched.
            var alone = WithPath(beam.AddStraightPerpendicularRebar(null), Line(0, 5, 3, 6, 5, 3));

            // Both lists start with contents the result does not keep, a null cluster and alone.
            // Two clusters come back and alone appears only once.
            IList<PerpendicularRebarCluster> clusters = new List<PerpendicularRebarCluster> { null };
            IList<IIsmStraightPerpendicularRebar> unmatched = new List<IIsmStraightPerpendicularRebar> { alone };
            Module1.CollectPerpendicularRebars(ref clusters, ref unmatched, model);

            Assert.Equal(2, clusters.Count);
            // Each cluster lists its tie first, then the straight bar that joined it, in the order
            // the ties were added.
            Assert.Equal(new IIsmObject[] { rectangle, onRectangle }, clusters[0].Rebars);
            Assert.True(clusters[0].BaseIsRectangularOrOpenU());
            Assert.Equal(new IIsmObject[] { openU, onOpenU }, clusters[1].Rebars);
            Assert.Equal(new[] { alone }, unmatched);

            // Searching in plan: one match gives the bar, none or several give null.
            var straights = new List<IIsmStraightPerpendicularRebar> { onRectangle, onOpenU, alone };
            IIsmLineSegment2D rectangleInPlan = IsmUtil.To2D(Line(0, 0, 0, 6, 0, 0));
            Assert.Same(onRectangle, Module1.SearchStraightRebarInList(straights, rectangleInPlan));
            // Two matches, even of one bar listed twice, give null.
            Assert.Null(Module1.SearchStraightRebarInList(new List<IIsmStraightPerpendicularRebar> { onRectangle, onRectangle }, rectangleInPlan));
            Assert.Null(Module1.SearchStraightRebarInList(straights, IsmUtil.To2D(Line(0, 0.05, 0, 6, 0.05, 0))));
            Assert.Same(rectangle, Module1.SearchRectangleRebarInList(new List<IIsmRectangleTieRebar> { rectangle }, rectangleInPlan));
            // The U tie lies at y = 2, so the rectangle's line at y = 0 misses it.
            Assert.Null(Module1.SearchOpenURebarInList(new List<IIsmOpenUTieRebar> { openU }, rectangleInPlan));
            Assert.Same(openU, Module1.SearchOpenURebarInList(new List<IIsmOpenUTieRebar> { openU }, IsmUtil.To2D(Line(0, 2, 0, 6, 2, 0))));

            // Finding in 3D: the height counts.
            Assert.Equal(new[] { onRectangle }, Module1.FindStraightPerpendicularRebarsAt(straights, Line(0, 0, 2.9, 6, 0, 2.9)));
            // At z = 3, which is 0.1 above onRectangle and higher still above the other bars,
            // nothing is found.
            Assert.Empty(Module1.FindStraightPerpendicularRebarsAt(straights, Line(0, 0, 3, 6, 0, 3)));
            Assert.Equal(new[] { rectangle }, Module1.FindRectangleTieRebarsAt(new List<IIsmRectangleTieRebar> { rectangle }, Line(0, 0, 3, 6, 0, 3)));
            // Unlike the plan search, the 3D finders return every match, duplicates included.
            Assert.Equal(new[] { openU, openU }, Module1.FindOpenUTieRebarsAt(new List<IIsmOpenUTieRebar> { openU, openU }, Line(0, 2, 3, 6, 2, 3)));
            Assert.Empty(Module1.FindOpenUTieRebarsAt(new List<IIsmOpenUTieRebar> { openU }, Line(0, 2, 2.9, 6, 2, 2.9)));
        }

        [Fact]
        public void StraightRebarWithoutLayoutPathMatchesNothing()
        {
            IIsmModel model = Api.CreateModel();
            IIsmCurveMember beam = CurveMember(model, "B1", IsmCurveMemberUse.Beam, Line(0, 0, 3, 6, 0, 3));
            var rectangle = WithPath(beam.AddRectangleTieRebar(null), Line(0, 0, 3, 6, 0, 3));
            var noPath = beam.AddStraightPerpendicularRebar(null);
            var onRectangle = WithPath(beam.AddStraightPerpendicularRebar(null), Line(0, 0, 2.9, 6, 0, 2.9));

            // Null lists are accepted, because the call assigns both through ref.
            IList<PerpendicularRebarCluster> clusters = null;
            IList<IIsmStraightPerpendicularRebar> unmatched = null;
            Module1.CollectPerpendicularRebars(ref clusters, ref unmatched, model);
            Assert.Equal(new IIsmObject[] { rectangle, onRectangle }, clusters[0].Rebars);
            // The bar without a layout path joins no cluster. Both the plan search and the 3D
            // finder pass over it without failing.
            Assert.Equal(new[] { noPath }, unmatched);
            Assert.Same(onRectangle, Module1.SearchStraightRebarInList(new[] { noPath, onRectangle }, IsmUtil.To2D(Line(0, 0, 0, 6, 0, 0))));
            Assert.Empty(Module1.FindStraightPerpendicularRebarsAt(new[] { noPath }, Line(0, 0, 2.9, 6, 0, 2.9)));
        }

        [Fact]
        public void IdMapsKeepBothDirectionsInStep()
        {
            IIsmModel model = Api.CreateModel();
            IIsmCurveMember column = CurveMember(model, "C1", IsmCurveMemberUse.Column, Line(0, 0, 0, 0, 0, 6));
            IIsmCurveMember beam = CurveMember(model, "B1", IsmCurveMemberUse.Beam, Line(0, 0, 3, 6, 0, 3));
            EngineObject below = new EngineObject(), above = new EngineObject(), line = new EngineObject();
            AppObjectHandle belowSlot = Slot(below), aboveSlot = Slot(above), lineSlot = Slot(line);
            ManagedAppModelData modelData = ModelData(model);

            // Column gets two mappings, then beam and column share one. Each mapping registers
            // both directions.
            modelData.AddObjectMapping(column, &belowSlot);
            modelData.AddObjectMapping(column, &aboveSlot);
            modelData.AddObjectMappings(new List<IIsmObject> { beam, column }, &lineSlot);
            // Only the first two engine objects mapped to an ISM object are reported, in mapping
            // order. Column's third mapping, line, stays out of view while both places are taken.
            Assert.Equal(new[] { below, above }, SupportObjects(modelData, column.Id));
            // Beam has one mapping, so its second place reads as null.
            Assert.Equal(new[] { line, null }, SupportObjects(modelData, beam.Id));
            Assert.Equal(new[] { column.Id }, IsmIds(modelData, above));
            Assert.Equal(new[] { beam.Id, column.Id }, IsmIds(modelData, line));

            // Removing column's first mapping lets line move up into the second place.
            modelData.RemoveObjectMapping(column, &belowSlot);
            Assert.Empty(IsmIds(modelData, below));
            Assert.Equal(new[] { above, line }, SupportObjects(modelData, column.Id));

            // Dropping column's whole entry also removes its id from the reverse lists of above
            // and line.
            modelData.RemoveIsmIdMap(column.Id);
            Assert.Equal(new EngineObject[] { null, null }, SupportObjects(modelData, column.Id));
            Assert.Empty(IsmIds(modelData, above));
            Assert.Equal(new[] { beam.Id }, IsmIds(modelData, line));

            // An id with no entry is skipped without error.
            modelData.RemoveObjectMappings(new List<string> { beam.Id, "unknown" }, &lineSlot);
            Assert.Empty(IsmIds(modelData, line));
            Assert.Equal(new EngineObject[] { null, null }, SupportObjects(modelData, beam.Id));
            // The handles made by Slot are freed only here, after the last read through them.
            EngineObject.Free(&belowSlot);
            EngineObject.Free(&aboveSlot);
            EngineObject.Free(&lineSlot);
        }

        [Fact]
        public void ModifiedSectionsAndMembersBecomeLayoutLines()
        {
            IIsmModel model = Api.CreateModel();
            IIsmParametricSection section = model.AddParametricSection(null, IsmParametricShapeKind.Rectangle);
            section.SetSolidRectangleDimensions(0.5, 0.3);
            IIsmCurveMember beam = CurveMember(model, "B1", IsmCurveMemberUse.Beam, Line(0, 0, 3, 6, 0, 3));
            IIsmCurveMember column = CurveMember(model, "C1", IsmCurveMemberUse.Column, Line(0, 0, 0, 0, 0, 3));
            IIsmCurveMember curve = CurveMember(model, "K1", IsmCurveMemberUse.CurvedElementCurve, Line(0, 6, 3, 6, 6, 3));
            IIsmCurveMember other = CurveMember(model, "B2", IsmCurveMemberUse.Beam, Line(0, 9, 3, 6, 9, 3));
            // The three members share one section. Other has none and is never in the modified
            // list.
            beam.Section = column.Section = curve.Section = section;
            IIsmSurfaceMember slab = SurfaceMember(model, IsmSurfaceMemberUse.Slab, Point(0, 0, 3), Point(6, 0, 3), Point(6, 6, 3), Point(0, 6, 3));

            var usedBySections = new Dictionary<IIsmObject, bool>();
            IList<IIsmObject> modified = new List<IIsmObject> { section, slab, beam, column };
            // The section leaves the list. Every member that uses it is recorded as true,
            // including curve, which was not modified.
            Module1.RemoveSectionObjects(ref modified, usedBySections);
            Assert.Equal(new IIsmObject[] { slab, beam, column }, modified);
            Assert.Equal(new IIsmObject[] { beam, column, curve }, usedBySections.Keys);
            Assert.All(usedBySections.Values, used => Assert.True(used));

            ManagedAppModelData modelData = ModelData(model);
            // Only the slab comes back. Beam and column are taken out of the list and given layout
            // lines, which SupportObjects reads as their first mapped engine object carrying the
            // member's Name and Use.
            Assert.Equal(new IIsmObject[] { slab }, Module1.FilterModifiedObjects(modelData, modified, usedBySections));
            // The beam and column got their layout lines and no longer wait for one from their section.
            Assert.Equal(new IIsmObject[] { curve }, usedBySections.Keys);
            EngineObject beamLine = SupportObjects(modelData, beam.Id)[0], columnLine = SupportObjects(modelData, column.Id)[0];
            Assert.Equal("B1", beamLine.Properties["Name"]);
            Assert.Equal(IsmCurveMemberUse.Column, columnLine.Properties["Use"]);
            // B2 was never modified and does not use the section, so it has no layout line.
            Assert.Equal(new EngineObject[] { null, null }, SupportObjects(modelData, other.Id));
        }

        [Fact]
        public void DescribeObjectNamesKindNameAndId()
        {
            IIsmModel model = Api.CreateModel();
            IIsmCurveMember beam = CurveMember(model, "B1", IsmCurveMemberUse.Beam, Line(0, 0, 3, 6, 0, 3));
            IIsmCurveMember curve = CurveMember(model, null, IsmCurveMemberUse.CurvedElementCurve, Line(0, 6, 3, 6, 6, 3));
            IIsmSurfaceMember wall = SurfaceMember(model, IsmSurfaceMemberUse.Wall, Point(0, 0, 0), Point(6, 0, 0), Point(6, 0, 3), Point(0, 0, 3));
            IIsmSurfaceMember rack = SurfaceMember(model, IsmSurfaceMemberUse.PipeRack, Point(0, 0, 3), Point(6, 0, 3), Point(6, 6, 3), Point(0, 6, 3));
            IIsmStory story = model.AddStory(null);
            story.Name = "Level 1";

            // A use with its own label prints that label, followed by the name in quotes when one
            // is set and the ShortId in brackets.
            Assert.Equal("Beam \"B1\" (" + beam.ShortId + ")", Module1.DescribeObject(beam));
            Assert.Equal("Wall (" + wall.ShortId + ")", Module1.DescribeObject(wall));
            // A use without its own label prints as type:use, and a null name adds nothing.
            Assert.Equal("CurveMember:CurvedElementCurve (" + curve.ShortId + ")", Module1.DescribeObject(curve));
            Assert.Equal("SurfaceMember:PipeRack (" + rack.ShortId + ")", Module1.DescribeObject(rack));
            Assert.Equal("Story \"Level 1\" (" + story.ShortId + ")", Module1.DescribeObject(story));
        }

        [Fact]
        public void MemberExtentsIncludeSectionAndThickness()
        {
            IIsmModel model = Api.CreateModel();
            IIsmSurfaceMember slab = SurfaceMember(model, IsmSurfaceMemberUse.Slab, Point(0, 0, 3), Point(6, 0, 3), Point(6, 4, 3), Point(0, 4, 3));
            IIsmPoint3D min = null, max = null;
            // With the placement as created, the 0.2 m thickness lies below the boundary: z runs
            // from 2.8 to 3. Min and max are overwritten on each call.
            Module1.GetMemberExtents(slab, ref min, ref max);
            AssertPoint(0, 0, 2.8, min);
            AssertPoint(6, 4, 3, max);

            slab.PlacementSurface = IsmPlacementSurface.Middle;
            // Middle placement splits the thickness 0.1 each side, so z runs from 2.9 to 3.1.
            Module1.GetMemberExtents(slab, ref min, ref max);
            AssertPoint(0, 0, 2.9, min);
            AssertPoint(6, 4, 3.1, max);

            IIsmParametricSection section = model.AddParametricSection(null, IsmParametricShapeKind.Rectangle);
            section.SetSolidRectangleDimensions(0.5, 0.3);
            IIsmCurveMember beam = CurveMember(model, "B1", IsmCurveMemberUse.Beam, Line(0, 0, 3, 6, 0, 3));
            beam.Section = section;
            beam.PlacementPoint = IsmSectionPlacementPoint.TopCenter;
            // With the line at the section's top centre, the 0.5 depth hangs below it (z from 2.5
            // to 3) and the 0.3 width spreads 0.15 each side in y.
            Module1.GetMemberExtents(beam, ref min, ref max);
            AssertPoint(0, -0.15, 2.5, min);
            AssertPoint(6, 0.15, 3, max);
            // The member is put back where it was.
            Assert.Equal(IsmSectionPlacementPoint.TopCenter, beam.PlacementPoint);
            Assert.True(beam.Location.Equals(Line(0, 0, 3, 6, 0, 3), 0, 1e-9));
        }

        [Fact]
        public void SurfaceAxesAndForceComponents()
        {
            IIsmModel model = Api.CreateModel();
            IIsmSurfaceMember slab = SurfaceMember(model, IsmSurfaceMemberUse.Slab, Point(0, 0, 3), Point(6, 0, 3), Point(6, 4, 3), Point(0, 4, 3));
            IIsmPoint3D x = null, y = null, z = null;
            Module1.GetSurfaceAxes(slab, ref x, ref y, ref z);
            AssertPoint(1, 0, 0, x);
            AssertPoint(0, 1, 0, y);
            AssertPoint(0, 0, 1, z);
            slab.RAxisOrientation = Point(0, 1, 0);
            Module1.GetSurfaceAxes(slab, ref x, ref y, ref z);
            // With the r axis along y, x follows it and y = z × x = (0,0,1) × (0,1,0) = (-1,0,0).
            AssertPoint(0, 1, 0, x);
            AssertPoint(-1, 0, 0, y);

            // A wall without an axis takes it from its first edge that runs across x and y.
            IIsmSurfaceMember wall = SurfaceMember(model, IsmSurfaceMemberUse.Wall, Point(0, 0, 0), Point(3, 3, 0), Point(3, 3, 3), Point(0, 0, 3));
            Module1.GetSurfaceAxes(wall, ref x, ref y, ref z);
            double h = Math.Sqrt(0.5);
            // x is the edge from (0,0,0) to (3,3,0), not scaled, so its length is 3√2. z is the
            // unit normal. y = z × x = (0,0,6h), which keeps x's length of 3√2.
            AssertPoint(3, 3, 0, x);
            AssertPoint(h, -h, 0, z);
            AssertPoint(0, 0, 3 * Math.Sqrt(2), y);

            // Whatever edge the boundary starts with, the edge with the smallest change in z wins.
            wall.SetPlanarBoundary(Api.GeometryApi.NewClosedPolyline3D(new[] { Point(0, 0, 0), Point(0, 0, 3), Point(3, 3, 3), Point(3, 3, 0) }));
            // The first edge rises 3 and the next not at all, so the flat edge (3,3,0) is taken.
            Module1.GetSurfaceAxes(wall, ref x, ref y, ref z);
            AssertPoint(3, 3, 0, x);
            wall.SetPlanarBoundary(Api.GeometryApi.NewClosedPolyline3D(new[] { Point(0, 0, 0), Point(0, 0, 3), Point(3, 3, 4), Point(3, 3, 0) }));
            Module1.GetSurfaceAxes(wall, ref x, ref y, ref z);
            // The rises are 3, 1, 4, and 0 on the closing edge from (3,3,0) back to the start, so
            // that edge, (-3,-3,0), becomes x.
            AssertPoint(-3, -3, 0, x);

            IIsmCurveMember beam = CurveMember(model, "B1", IsmCurveMemberUse.Beam, Line(0, 0, 3, 6, 0, 3));
            CptForce force = new CptForce { Z = -5 };
            // The results are the size of one component of the force's unit direction. A force of
            // -5 in z gives 1 on the slab, whose normal is z, and 0 on the wall, whose normal is
            // (h,-h,0).
            Assert.Equal(1.0, Module1.ComputeForceAlongMember(&force, slab), 9);
            Assert.Equal(1.0, Module1.ComputeForceAlongMember(&force, beam), 9);
            Assert.Equal(0.0, Module1.ComputeForceAlongMember(&force, wall), 9);
            force = new CptForce { X = 2, Y = -2 };
            Assert.Equal(0.0, Module1.ComputeForceAlongMember(&force, slab), 9);
            // (2,-2,0) normalises to (h,-h,0), which lies along the wall's normal (giving 1) and
            // across the slab's (giving 0).
            Assert.Equal(1.0, Module1.ComputeForceAlongMember(&force, wall), 9);
            force = new CptForce { X = 1, Z = 1 };
            // (1,0,1) normalises to (h,0,h), which gives h on the beam.
            Assert.Equal(h, Module1.ComputeForceAlongMember(&force, beam), 9);
        }

        [Fact]
        public void OrientationsAndDirectionsAreNormalised()
        {
            IIsmPoint3D up = Point(0, 0, 1), nearlyDown = Point(1e-13, 0, -1 + 1e-13), slanted = Point(0.6, 0, 0.8);
            // Without an old orientation the new one snaps to its axis; a parallel one keeps the old.
            AssertPoint(0, 0, -1, Module1.ChooseOrientation(nearlyDown, null));
            Assert.Same(slanted, Module1.ChooseOrientation(slanted, null));
            Assert.Same(up, Module1.ChooseOrientation(Point(0, 0, 1), up));
            // An old orientation exists, so the nearly opposite new one is returned as given,
            // neither snapped nor replaced by up.
            Assert.Same(nearlyDown, Module1.ChooseOrientation(nearlyDown, up));
            AssertPoint(0, -1, 0, Module1.SnapToAxis(Point(1e-13, -1, 0)));
            // Components that are 1e-13 off an axis are snapped onto it, here to (1,0,0).
            AssertPoint(1, 0, 0, Module1.SnapToAxis(Point(1 - 1e-13, 1e-13, 0)));
            Assert.Same(slanted, Module1.SnapToAxis(slanted));

            IIsmLineSegment3D ordered = Line(0, 1, 2, 0, 5, 2);
            // A segment already in order is returned as the same object.
            Assert.Same(ordered, Module1.NormalizeLineSegment(ordered));
            // Both ends have the same z, so y decides and the end with the lower y comes first.
            IIsmLineSegment3D swapped = Module1.NormalizeLineSegment(Line(0, 5, 2, 0, 1, 2));
            AssertPoint(0, 1, 2, swapped.StartPoint);
            AssertPoint(0, 5, 2, swapped.EndPoint);
            // z decides before x and y: the end at z = 1 comes first even though its x and y are
            // larger.
            swapped = Module1.NormalizeLineSegment(Line(1, 0, 4, 9, 9, 1));
            AssertPoint(9, 9, 1, swapped.StartPoint);

            AssertPoint(0, 0, 1, Module1.NormalizeDirection(null));
            // In these cases a vector is negated when z is negative, when z is 0 and y is
            // negative, or when both are 0 and x is negative. Its length is kept, so (-2,0,0)
            // becomes (2,0,0), and null becomes (0,0,1).
            AssertPoint(0, 1, 0, Module1.NormalizeDirection(Point(0, -1, 0)));
            AssertPoint(-0.6, 0, 0.8, Module1.NormalizeDirection(Point(0.6, 0, -0.8)));
            AssertPoint(2, 0, 0, Module1.NormalizeDirection(Point(-2, 0, 0)));
            // Slanted already points the accepted way and is returned as the same object.
            Assert.Same(slanted, Module1.NormalizeDirection(slanted));
        }
    }
}
