using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Bentley.Structural.Concept;
using Bentley.Structural.Ism.Api_4_0;
using Tests.Ism;
using Xunit;

namespace Tests.Concept
{
    // Builds ISM objects from the engine's objects as the engine has Module1 do it. Engine objects are
    // EngineObjects behind an AppObjectHandle slot; an object "exists" when it was read from a repository,
    // which gives it the shadow values that the Copy*/Initialize* functions bring back.
    public unsafe class BuildIsmTests
    {
        static IIsmGeometryApi Geometry { get { return IsmTestHost.Api().GeometryApi; } }

        static IIsmPoint3D P(double x, double y, double z) { return Geometry.NewPoint3D(x, y, z); }

        static string Text(IIsmPoint3D p)
        {
            // Rounds each coordinate to six places and adds 0.0, which turns a negative zero into
            // positive zero so that it prints as "0" rather than "-0"; the invariant culture keeps
            // "." as the separator. For example 2.9999999999 prints as "3".
            return string.Join(" ", new[] { p.X, p.Y, p.Z }.Select(v => (Math.Round(v, 6) + 0.0).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// A closed rectangle gives five points joined by ", ", with the first repeated at the end,
        /// as the boundary assertions below expect.
        /// </summary>
        static string Text(IIsmCurve3D curve) { return string.Join(", ", curve.ControlPoints().Select(Text)); }

        /// <summary>
        /// Writes the model to a temporary repository and reads it back as a separate model whose
        /// objects keep the same Ids, so a test finds each counterpart with
        /// FindObject(original.Id). The file is deleted in finally, even when writing or reading
        /// throws.
        /// </summary>
        static IIsmModel Reread(IIsmModel model)
        {
            string path = IsmTestHost.TempPath();
            try
            {
                IsmTestHost.Api().CreateRepository(path, model, "test");
                return IsmTestHost.Api().ReadRepositoryWithoutUi(path, null, null, null);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Arguments alternate name and value, so Engine("Material", "Gr60") sets
        /// Properties["Material"] to "Gr60". The count must be even, because a trailing name would
        /// index past the array, and a repeated name keeps its last value.
        /// </summary>
        static EngineObject Engine(params object[] namesAndValues)
        {
            var engineObject = new EngineObject();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                engineObject.Properties[(string)namesAndValues[i]] = namesAndValues[i + 1];
            return engineObject;
        }

        // Runs the call with the engine object behind a slot, as the engine hands it over.
        static T WithSlot<T>(EngineObject engineObject, Func<IntPtr, T> call)
        {
            AppObjectHandle slot;
            // The slot is a local on this stack frame, so its address, and every pointer H makes
            // from it, is valid only while call runs and must not be kept after it returns.
            EngineObject.Store(&slot, engineObject);
            try
            {
                return call(new IntPtr(&slot));
            }
            finally
            {
                // Runs in finally, so the engine object is released even when an assertion inside
                // call throws.
                EngineObject.Free(&slot);
            }
        }

        /// <summary>
        /// Turns the IntPtr that WithSlot hands to its callback back into the slot pointer that
        /// Module1 takes. It is valid only inside that callback.
        /// </summary>
        static AppObjectHandle* H(IntPtr slot) { return (AppObjectHandle*)slot; }

        [Fact]
        public void InitializeMembersSetDefaultsOnNewObjectsAndKeepSynchronizedValuesOnExistingOnes()
        {
            // Both switches are static, so they are saved here and restored in finally, and later
            // tests see their values unchanged.
            bool mat = ConceptEngine.FoundationIsMat, copyUse = ConceptEngine.CopyFoundationUse;
            try
            {
                IIsmModel model = ModelWithExistingMembers();
                // The reread must happen before the initializers below change the same objects.
                // Otherwise the repository would hold the defaults rather than the values set by
                // ModelWithExistingMembers.
                IIsmModel read = Reread(model);
                IIsmCurveMember beam = model.GetCurveMembers()[0], column = model.GetCurveMembers()[1];
                IIsmSurfaceMember wall = model.GetSurfaceMembers()[0], footing = model.GetSurfaceMembers()[1];

                // New objects: the defaults.
                ConceptEngine.FoundationIsMat = false;
                // With exists false, the settings are overwritten with defaults, but the Name
                // "existing" stays, as the first assertion shows.
                Module1.InitializeBeamMember(beam, false);
                Module1.InitializeColumnMember(column, false);
                Module1.InitializeWallMember(wall, false);
                Module1.InitializeFoundationSurface(footing, false);
                Assert.Equal(new object[] { "existing", IsmCurveMemberSystemKind.Generic, false, IsmCurveMemberUse.Beam, IsmSectionPlacementPoint.TopCenter, IsmLoadResistance.Dimension },
                    new object[] { beam.Name, beam.SystemKind, beam.MirrorShapeAboutYAxis, beam.Use, beam.PlacementPoint, beam.LoadResistance });
                Assert.Equal(new object[] { IsmCurveMemberUse.Column, IsmSectionPlacementPoint.MiddleCenter, IsmLoadResistance.Dimension },
                    new object[] { column.Use, column.PlacementPoint, column.LoadResistance });
                Assert.Equal(new object[] { IsmSurfaceMemberSystemKind.Generic, IsmSurfaceMemberUse.Wall, IsmPlacementSurface.Middle, IsmLoadResistance.Dimension },
                    new object[] { wall.SystemKind, wall.Use, wall.PlacementSurface, wall.LoadResistance });
                Assert.Equal(new object[] { IsmSurfaceMemberUse.Footing, IsmPlacementSurface.FreeFace, IsmSurfaceMemberBendingBehavior.Axial, IsmLoadResistance.Area },
                    new object[] { footing.Use, footing.PlacementSurface, footing.BendingBehavior, footing.LoadResistance });
                // For a new foundation, FoundationIsMat decides between Mat and Footing.
                ConceptEngine.FoundationIsMat = true;
                Module1.InitializeFoundationSurface(footing, false);
                Assert.Equal(IsmSurfaceMemberUse.Mat, footing.Use);

                // Existing objects: the values of the earlier synchronization come back; Use, and a
                // beam's mirror, are the engine's.
                beam = (IIsmCurveMember)read.FindObject(model.GetCurveMembers()[0].Id);
                column = (IIsmCurveMember)read.FindObject(model.GetCurveMembers()[1].Id);
                wall = (IIsmSurfaceMember)read.FindObject(model.GetSurfaceMembers()[0].Id);
                footing = (IIsmSurfaceMember)read.FindObject(model.GetSurfaceMembers()[1].Id);
                foreach (IIsmObject o in new IIsmObject[] { beam, column, wall, footing })
                    o.Name = "renamed";
                // The footing's boundary is changed, so the start point "0 0 0" asserted below can
                // only come from the boundary Rectangle(0, 0, 2, 2, 0) that was read.
                footing.SetPlanarBoundary(IsmTestHost.Rectangle(5, 5, 6, 6, 1));
                ConceptEngine.FoundationIsMat = false;
                // FoundationIsMat is false, but CopyFoundationUse true makes the existing footing
                // keep the Mat it was read with. The last assertion shows that when the switch is
                // false, the engine's FoundationIsMat sets Use again.
                ConceptEngine.CopyFoundationUse = true;
                Module1.InitializeBeamMember(beam, true);
                Module1.InitializeColumnMember(column, true);
                Module1.InitializeWallMember(wall, true);
                Module1.InitializeFoundationSurface(footing, true);
                // Orientation "0 1 0", BottomLeft, Concrete and Area are the values from
                // ModelWithExistingMembers. Use comes out as Beam, although CurvedElementCurve was
                // read.
                Assert.Equal(new object[] { "existing", IsmCurveMemberSystemKind.Concrete, "0 1 0", false, IsmCurveMemberUse.Beam, IsmSectionPlacementPoint.BottomLeft, IsmLoadResistance.Area },
                    new object[] { beam.Name, beam.SystemKind, Text(beam.Orientation), beam.MirrorShapeAboutYAxis, beam.Use, beam.PlacementPoint, beam.LoadResistance });
                Assert.Equal(new object[] { "existing", IsmCurveMemberUse.Column, IsmSectionPlacementPoint.BottomLeft, IsmLoadResistance.Area },
                    new object[] { column.Name, column.Use, column.PlacementPoint, column.LoadResistance });
                Assert.Equal(new object[] { "existing", IsmSurfaceMemberSystemKind.Concrete, IsmSurfaceMemberUse.Wall, IsmPlacementSurface.Bottom, IsmLoadResistance.HorizontalBracing },
                    new object[] { wall.Name, wall.SystemKind, wall.Use, wall.PlacementSurface, wall.LoadResistance });
                // The bending behaviour of 2 and HorizontalBracing come from the repository
                // values. The footing keeps Mat here only because CopyFoundationUse is true.
                Assert.Equal(new object[] { "existing", IsmSurfaceMemberUse.Mat, IsmPlacementSurface.Bottom, (IsmSurfaceMemberBendingBehavior)2, IsmLoadResistance.HorizontalBracing, "0 0 0" },
                    new object[] { footing.Name, footing.Use, footing.PlacementSurface, footing.BendingBehavior, footing.LoadResistance, Text(footing.GetPlanarBoundary().StartPoint) });
                ConceptEngine.CopyFoundationUse = false;
                Module1.InitializeFoundationSurface(footing, true);
                Assert.Equal(IsmSurfaceMemberUse.Footing, footing.Use);
            }
            finally
            {
                ConceptEngine.FoundationIsMat = mat;
                ConceptEngine.CopyFoundationUse = copyUse;
            }
        }

        /// <summary>
        /// The tests take GetCurveMembers()[0] as the beam and [1] as the column, and the surface
        /// members likewise as the wall and then the footing, so the order in which they are added
        /// matters. Every property is set to a value other than the default that the initializers
        /// give, so each assertion can tell a default from a value that came back.
        /// </summary>
        static IIsmModel ModelWithExistingMembers()
        {
            IIsmModel model = IsmTestHost.Api().CreateModel();
            IIsmCurveMember beam = model.AddCurveMember(null), column = model.AddCurveMember(null);
            IIsmSurfaceMember wall = model.AddSurfaceMember(null), footing = model.AddSurfaceMember(null);
            foreach (IIsmCurveMember member in new[] { beam, column })
            {
                member.Name = "existing";
                member.SystemKind = IsmCurveMemberSystemKind.Concrete;
                member.Orientation = P(0, 1, 0);
                member.PlacementPoint = IsmSectionPlacementPoint.BottomLeft;
                member.MirrorShapeAboutYAxis = true;
                member.Use = IsmCurveMemberUse.CurvedElementCurve;
                // LoadResistance is set through SetProperty by name, and the initializers then
                // read it as a typed property.
                member.SetProperty("LoadResistance", IsmLoadResistance.Area);
            }
            foreach (IIsmSurfaceMember member in new[] { wall, footing })
            {
                member.Name = "existing";
                member.SystemKind = IsmSurfaceMemberSystemKind.Concrete;
                member.SetPlanarBoundary(IsmTestHost.Rectangle(0, 0, 2, 2, 0));
                member.PlacementSurface = IsmPlacementSurface.Bottom;
                member.BendingBehavior = (IsmSurfaceMemberBendingBehavior)2;
                member.Use = IsmSurfaceMemberUse.Mat;
                member.SetProperty("LoadResistance", IsmLoadResistance.HorizontalBracing);
            }
            return model;
        }

        [Fact]
        public void CopyLoadAndRebarPropertiesResetDefaultsAndBringBackSynchronizedValues()
        {
            // Loads are read from a repository the engine wrote earlier.
            string path = IsmTestHost.TempPath();
            // Single quotes are valid XML attribute quotes. The surface load has a closed
            // four-point polyline at z 3, three reference points and UseProjectedScale True, and
            // the point load has only a name and UseProjectedScale True.
            File.WriteAllText(path, "<IsmRepository>" +
                "<Object Kind='SurfaceForceMemberLoad' Id='S'><Property Name='Name' Type='String'>S1</Property>" +
                "<Property Name='UseProjectedScale' Type='Boolean'>True</Property>" +
                "<Property Name='Location' Type='Polyline3D'>0 0 3 4 0 3 4 4 3 0 0 3</Property>" +
                "<Property Name='ReferencePoint0' Type='Point3D'>0 0 3</Property><Property Name='ReferencePoint1' Type='Point3D'>4 0 3</Property>" +
                "<Property Name='ReferencePoint2' Type='Point3D'>4 4 3</Property></Object>" +
                "<Object Kind='PointForceMemberLoad' Id='P'><Property Name='Name' Type='String'>P1</Property>" +
                "<Property Name='UseProjectedScale' Type='Boolean'>True</Property></Object></IsmRepository>");
            IIsmModel model;
            try
            {
                model = IsmTestHost.Api().ReadRepositoryWithoutUi(path, null, null, null);
            }
            finally
            {
                File.Delete(path);
            }
            var surfaceLoad = (IIsmSurfaceForceMemberLoad)model.FindObject("S");
            var pointLoad = (IIsmPointForceMemberLoad)model.FindObject("P");
            // The reference points are captured as text before any call, so that they can be
            // compared after the exists path brings them back.
            string[] references = { Text(surfaceLoad.ReferencePoint0), Text(surfaceLoad.ReferencePoint1), Text(surfaceLoad.ReferencePoint2) };
            // Both loads are renamed, so a Name of S1 or P1 afterwards can only come from the
            // values that were read.
            surfaceLoad.Name = pointLoad.Name = "renamed";

            // With exists false, the name stays "renamed", UseProjectedScale becomes false and all
            // three reference points are cleared to null.
            Module1.CopySurfaceLoadProperties(surfaceLoad, false);
            Module1.InitializePointForceLoad(pointLoad, false);
            Assert.Equal(new object[] { "renamed", false, null, null, null },
                new object[] { surfaceLoad.Name, surfaceLoad.UseProjectedScale, surfaceLoad.ReferencePoint0, surfaceLoad.ReferencePoint1, surfaceLoad.ReferencePoint2 });
            Assert.Equal(new object[] { "renamed", false }, new object[] { pointLoad.Name, pointLoad.UseProjectedScale });

            surfaceLoad.UseProjectedScale = pointLoad.UseProjectedScale = true;
            // With exists true, Name and the reference points come back, but UseProjectedScale
            // still ends false, although the repository held True.
            Module1.CopySurfaceLoadProperties(surfaceLoad, true);
            Module1.InitializePointForceLoad(pointLoad, true);
            Assert.Equal(new object[] { "S1", false }, new object[] { surfaceLoad.Name, surfaceLoad.UseProjectedScale });
            Assert.Equal(references, new[] { Text(surfaceLoad.ReferencePoint0), Text(surfaceLoad.ReferencePoint1), Text(surfaceLoad.ReferencePoint2) });
            // The three points differ, so the comparison above cannot pass because one point was
            // copied into all three.
            Assert.Equal(3, references.Distinct().Count());
            Assert.Equal(new object[] { "P1", false }, new object[] { pointLoad.Name, pointLoad.UseProjectedScale });

            // A rebar from an earlier synchronization keeps its use and hooks; a new one is main rebar.
            model = IsmTestHost.Api().CreateModel();
            // The rebar hangs off a new curve member in a fresh model. Its use of 2 and hooks of
            // 40 and 90 are set before the reread, so the existing copy holds them.
            IIsmRebar rebar = model.AddCurveMember(null).AddOpenUTieRebar(null);
            rebar.Use = (IsmRebarUse)2;
            rebar.StartHook = (IsmRebarHook)40;
            rebar.EndHook = (IsmRebarHook)90;
            IIsmRebar existing = (IIsmRebar)Reread(model).FindObject(((IIsmObject)rebar).Id);
            // A new rebar gets Use Main, but its StartHook of 40 is not reset.
            Module1.CopyRebarProperties(rebar, false);
            Assert.Equal(new object[] { IsmRebarUse.Main, (IsmRebarHook)40 }, new object[] { rebar.Use, rebar.StartHook });
            // The hooks are cleared on the existing copy, so the assertion shows that 40 and 90,
            // and the use of 2, come back from the repository values.
            existing.StartHook = existing.EndHook = null;
            Module1.CopyRebarProperties(existing, true);
            Assert.Equal(new object[] { (IsmRebarUse)2, (IsmRebarHook)40, (IsmRebarHook)90 }, new object[] { existing.Use, existing.StartHook, existing.EndHook });
        }

        [Fact]
        public void CreateRebarFunctionsBuildTiesAndStraightBarsOnTheirMembers()
        {
            IIsmModel model = IsmTestHost.Api().CreateModel();
            IIsmCurveMember beam = model.AddCurveMember(null), column = model.AddCurveMember(null);
            var members = new List<IIsmSpanningMember> { beam, column };
            // These are the forms that take a list of members. A null id gets a generated one, and
            // "R" becomes the Id of the second rebar, as asserted below.
            var created = new List<IIsmRebar>
            {
                Module1.CreateOpenUTieRebar(null, members),
                Module1.CreateRectangleTieRebar("R", members),
                Module1.CreateStraightPerpendicularRebar(null, members),
            };
            // Each rebar kind maps to its own ISM type: open U tie to BarMatLayer, rectangle tie
            // to ContinuousRegionBarMatLayer and straight perpendicular to
            // LinearConfinementRebarLayer.
            Assert.Equal(new object[] { IsmObjectType.BarMatLayer, IsmObjectType.ContinuousRegionBarMatLayer, IsmObjectType.LinearConfinementRebarLayer },
                created.Select(r => (object)((IIsmObject)r).IsmType).ToArray());
            Assert.Equal("R", ((IIsmObject)created[1]).Id);
            foreach (IIsmRebar rebar in created)
            {
                // Each rebar from the list form gets both members in order, Use Main and a
                // standard 135 hook at both ends.
                Assert.Equal(new IIsmSpanningMember[] { beam, column }, ((IIsmPerpendicularRebar)rebar).Members);
                Assert.Equal(new object[] { IsmRebarUse.Main, IsmRebarHook.IsmRebarHookStandard135, IsmRebarHook.IsmRebarHookStandard135 },
                    new object[] { rebar.Use, rebar.StartHook, rebar.EndHook });
            }

            // Along a path: S across the run, T up; the *AtElevation forms lift plan points.
            IIsmRebarMaterial material = model.AddRebarMaterial(null);
            // The numbers after the two 3D points are spacing 0.2, depth 0.5 and width 0.3. The
            // layout path is the two points, and TAxis comes out as "0 0 1".
            IIsmOpenUTieRebar openU = Module1.CreateOpenUTieRebar(beam, P(0, 0, 3), P(0, 6, 3), 0.2, 0.5, 0.3, material);
            // The 2D points (1,2) and (7,2) are lifted to elevation 2.5, which gives "1 2 2.5, 7 2
            // 2.5". The numbers after that are spacing 0.15, depth 0.4 and width 0.25.
            IIsmRectangleTieRebar rectangle = Module1.CreateRectangleTieRebarAtElevation(beam, Geometry.NewPoint2D(1, 2), Geometry.NewPoint2D(7, 2), 2.5, 0.15, 0.4, 0.25, material);
            // Here 1.5 is the elevation, 0.1 the spacing and 0.6 the length, and the column is the
            // single member.
            IIsmStraightPerpendicularRebar straight = Module1.CreateStraightPerpendicularRebarAtElevation(column, Geometry.NewPoint2D(0, 0), Geometry.NewPoint2D(3, 0), 1.5, 0.1, 0.6, material);
            Assert.Equal(new object[] { "0 0 3, 0 6 3", "0 0 1", 0.2, 0.5, 0.3, material, beam },
                new object[] { Text(openU.LayoutPath), Text(openU.TAxis), openU.Spacing, openU.Depth, openU.Width, openU.Material, openU.Members.Single() });
            Assert.Equal(new object[] { "1 2 2.5, 7 2 2.5", 0.15, 0.4, 0.25, material },
                new object[] { Text(rectangle.LayoutPath), rectangle.Spacing, rectangle.Depth, rectangle.Width, rectangle.Material });
            Assert.Equal(new object[] { "0 0 1.5, 3 0 1.5", 0.1, 0.6, column },
                new object[] { Text(straight.LayoutPath), straight.Spacing, straight.Length, straight.Members.Single() });
            // Unlike the list forms, which set Main, the path forms leave Use null.
            Assert.Null(openU.Use);
        }

        [Fact]
        public void ConfigurePerpendicularRebarTakesTheEngineRebarsMaterialAndBarNamesFitTheRegions()
        {
            IIsmModel model = IsmTestHost.Api().CreateModel();
            IIsmRebarMaterial grade = model.AddRebarMaterial(null);
            grade.Name = "Gr60";
            model.AddConcrete(null).Name = "Gr40";
            IIsmRectangleTieRebar rebar = model.AddCurveMember(null).AddRectangleTieRebar(null);
            // The ManagedAppModelData wrapper of the model is passed to every call. Its rebar list
            // is reached by reflection below.
            ValueType data = ModelObjectTests.ModelData(model);
            EngineObject transverse = Engine("Material", "Gr60");
            transverse.BarIds.AddRange(new[] { "a", "b" });

            WithSlot(transverse, slot =>
            {
                // Spacing 150 is stored as 150.0. The material is found by the name "Gr60" among
                // the model's rebar materials.
                Module1.ConfigurePerpendicularRebar(rebar, Geometry.NewLineSegment3D(0, 0, 3, 5, 0, 3), P(0, 1, 0), P(0, 0, 1), 150, H(slot), data);
                return 0;
            });
            Assert.Equal(new object[] { "0 0 3, 5 0 3", "0 0 1", 150.0, grade },
                new object[] { Text(rebar.LayoutPath), Text(rebar.TAxis), rebar.Spacing, rebar.Material });

            // A material name the model lacks, or one that names a concrete, leaves the rebar without
            // material and is recorded against the engine rebar's uid.
            var noMaterial = (List<int>)typeof(ManagedAppModelData).GetField("m_cptRebarIdsWithoutMaterial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(data);
            // There are three failures: "Gr40" names a concrete, the second engine object has no
            // Material at all, and transverse is switched to "Gr75", which nothing in the model
            // has. Transverse is changed only on the last pass, so the successful call above used
            // "Gr60".
            foreach (EngineObject unknown in new[] { Engine("Material", "Gr40"), Engine(), transverse })
            {
                if (unknown == transverse)
                    transverse.Properties["Material"] = "Gr75";
                WithSlot(unknown, slot =>
                {
                    Module1.ConfigurePerpendicularRebar(rebar, rebar.LayoutPath, P(0, 1, 0), P(0, 0, 1), 150, H(slot), data);
                    return 0;
                });
                // The rebar had grade from the first call, so a failed lookup also clears a
                // material set earlier.
                Assert.Null(rebar.Material);
                Assert.Equal(unknown.Uid, noMaterial.Last());
            }
            // There is one entry for each failure and none for the earlier success.
            Assert.Equal(3, noMaterial.Count);

            // One slot per area (legs - 1, at least one) and region, padded with nulls or cut.
            Func<int, int, IList<string>> names = (regions, legs) => WithSlot(transverse, slot => Module1.BuildTransverseRebarNames(H(slot), regions, legs));
            Assert.Equal(new[] { "a", "b", null, null, null, null, null, null, null }, names(3, 4));
            Assert.Equal(new[] { "a", "b", null }, names(3, 0));
            Assert.Equal(new[] { "a" }, names(1, 1));
            Assert.Equal(new[] { "a", "b" }, names(1, 3));
            // Padding and cutting work on the result only; the engine rebar's BarIds stay as they
            // were.
            Assert.Equal(new[] { "a", "b" }, transverse.BarIds);
        }

        [Fact]
        public void MomentWallStorySplitsPlacementsAndElevationsAreComputedInIsmUnits()
        {
            NativePoint end0 = new NativePoint { X = 1000, Y = 2000 }, end1 = new NativePoint { X = 5000, Y = 2500 };
            // Every engine value is divided by 10, so 1000 gives 100 and 3000 gives 300. The
            // polyline goes end0 bottom, end0 top, end1 top, end1 bottom and back to end0 bottom,
            // which closes it.
            Assert.Equal("100 200 300, 100 200 600, 500 250 600, 500 250 300, 100 200 300", Text(Module1.BuildMomentWallPolyline(&end0, &end1, 3000, 6000)));

            IIsmModel model = IsmTestHost.Api().CreateModel();
            IIsmStory below = model.AddStory(null), import = model.AddStory(null), above = model.AddStory(null);
            // The ranges use the same units as the start and end passed to split. The story
            // below's middle is 1500 and the one above's is 7500.
            Range belowRange = new Range(0, 3000), importRange = new Range(3000, 6000), aboveRange = new Range(6000, 9000);
            Func<double, double, IIsmStory, IIsmStory, bool, double[]> split = (start, end, startOn, endOn, neighbours) =>
            {
                double heightBelow, heightAbove, tocToSplit;
                Module1.ComputeStorySplitOffsets(start, end, startOn, endOn, import, importRange, neighbours ? below : null, belowRange,
                    neighbours ? above : null, aboveRange, &heightBelow, &heightAbove, &tocToSplit);
                return new[] { heightBelow, heightAbove, tocToSplit };
            };
            // Ends on the import story: split at the top, down to the wall's bottom or the story below's middle.
            Assert.Equal(new[] { 5000.0, 0, 0 }, split(1000, 6000, below, import, true));
            Assert.Equal(new[] { 4500.0, 0, 0 }, split(1000, 6000, null, import, true));
            Assert.Equal(new[] { 5000.0, 0, 0 }, split(1000, 6000, null, import, false));
            // Starts on it: split at the bottom.
            Assert.Equal(new[] { 0, 4500.0, 3000 }, split(3000, 8000, import, null, true));
            Assert.Equal(new[] { 0, 5000.0, 3000 }, split(3000, 8000, import, above, true));
            // Passes through it: split at its middle, either way round.
            Assert.Equal(new[] { 3500.0, 3500, 1500 }, split(1000, 8000, below, above, true));
            Assert.Equal(new[] { 3500.0, 3500, 1500 }, split(8000, 1000, below, above, true));
            Assert.Equal(new[] { 3000.0, 3000, 1500 }, split(8000, 1000, null, null, true));

            // Boundary moves along its normal by the placement fractions (top 1, middle 0.5, bottom 0)
            // of the thickness plus the change of offset.
            IIsmCurve3D boundary = IsmTestHost.Rectangle(0, 0, 10, 10, 0);
            // The shift is (from fraction - to fraction) * thickness + (to offset - from offset),
            // here along z. Top 0 to Bottom 0 gives (1 - 0) * 20 = 20, and Middle 2 to Top 5 gives
            // (0.5 - 1) * 20 + (5 - 2) = -7. When placement and offset are unchanged, the same
            // boundary object comes back.
            Assert.Equal("0 0 20", Text(Module1.TransformBoundaryForPlacement(boundary, 20, IsmPlacementSurface.Top, 0, IsmPlacementSurface.Bottom, 0).StartPoint));
            Assert.Equal("0 0 -7", Text(Module1.TransformBoundaryForPlacement(boundary, 20, IsmPlacementSurface.Middle, 2, IsmPlacementSurface.Top, 5).StartPoint));
            Assert.Same(boundary, Module1.TransformBoundaryForPlacement(boundary, 20, IsmPlacementSurface.Middle, 1, IsmPlacementSurface.Middle, 1));
            // A placement other than top, middle or bottom counts as bottom.
            Assert.Equal("0 0 10", Text(Module1.TransformBoundaryForPlacement(boundary, 20, IsmPlacementSurface.Middle, 0, IsmPlacementSurface.FreeFace, 0).StartPoint));
            // The offset is (second elevation - first) + fraction * thickness + the last argument.
            // FreeFace has fraction 0, so this gives 3.3 - 3.0 = 0.3.
            Assert.Equal(0.3, Module1.GetPlacementOffset(3.0, 3.3, 0.2, IsmPlacementSurface.FreeFace, 0), 9);

            // Middle gives 0 + 0.5 * 0.2 = 0.1, Top gives 0.05 + 1 * 0.2 = 0.25, and Bottom with
            // -0.2 gives -0.3 + 0 - 0.2 = -0.5. Each value is compared to nine decimal places.
            Assert.Equal(0.1, Module1.GetPlacementOffset(3.0, 3.0, 0.2, IsmPlacementSurface.Middle, 0), 9);
            Assert.Equal(0.25, Module1.GetPlacementOffset(3.0, 3.05, 0.2, IsmPlacementSurface.Top, 0), 9);
            Assert.Equal(-0.5, Module1.GetPlacementOffset(3.0, 2.7, 0.2, IsmPlacementSurface.Bottom, -0.2), 9);

            // A reference elevation of 300 gives 3000 mm, a factor of 10. A story without an
            // elevation uses DefaultReferenceElevation times the same factor.
            below.ReferenceElevation = 300;
            Assert.Equal(3000.0, Module1.GetStoryElevationMm(below));
            Assert.Equal(Module1.DefaultReferenceElevation * 10, Module1.GetStoryElevationMm(import));
        }

        [Fact]
        public void LoadingTypesMapToLoadCausesAndHookKindsToEngineHookTypes()
        {
            // The keys are engine loading types and the values are IsmLoadCause numbers, compared
            // as casts. Several types, 0, 2 and 11 among them, share the cause 10000.
            var causes = new Dictionary<int, int>
            {
                [0] = 10000, [1] = 910, [2] = 10000, [3] = 130, [4] = 120, [5] = 300, [6] = 340, [7] = 350, [8] = 800,
                [9] = 1010, [10] = 1030, [101] = 1510, [201] = 1520, [301] = 1110, [401] = 1120, [11] = 10000,
            };
            foreach (var cause in causes)
                Assert.Equal((IsmLoadCause)cause.Value, Module1.MapLoadingType((ALoadingType.Type)cause.Key));

            // Hook kinds map to engine hook types 1 to 4: 10, 50, 60, 80 and 90 to 4, 20 and 30 to
            // 2, 40 to 3, and 0, 55, 70 and 1000 to 1. With the flag true, a mismatch is reported
            // exactly when the type differs; with it false, every pair is a mismatch.
            var hookTypes = new Dictionary<int, int> { [10] = 4, [50] = 4, [60] = 4, [80] = 4, [90] = 4, [20] = 2, [30] = 2, [40] = 3, [0] = 1, [70] = 1, [1000] = 1, [55] = 1 };
            foreach (var hook in hookTypes)
                for (int engineType = 1; engineType <= 4; engineType++)
                {
                    Assert.Equal(engineType != hook.Value, Module1.IsRebarHookTypeMismatch((IsmRebarHook)hook.Key, engineType, true));
                    Assert.True(Module1.IsRebarHookTypeMismatch((IsmRebarHook)hook.Key, engineType, false));
                }
        }

        [Fact]
        public void ConcreteMixesSlabsAndCurveMembersAreAddedFromTheirDefinitions()
        {
            IIsmModel model = IsmTestHost.Api().CreateModel();
            IIsmStory story = model.AddStory(null);
            // The story elevation of 3.0 becomes the z of every boundary built on this story
            // below.
            story.ReferenceElevation = 3.0;
            // The mix names are passed as null-terminated sbyte pointers. These are valid only
            // inside the fixed block, so the call must be made inside it.
            fixed (sbyte* c30 = new sbyte[] { (sbyte)'C', (sbyte)'3', (sbyte)'0', 0 }, c40 = new sbyte[] { (sbyte)'C', (sbyte)'4', (sbyte)'0', 0 })
            {
                // Only the second definition, with its extra true, 2, 3, adds a slab. That slab is
                // named "foo", uses C40 and is the unit square from (2,3) to (3,4) at z 3, so
                // Single finds exactly one surface member.
                Module1.AddConcreteMixesToStory(story, new[]
                {
                    IsmConcreteMixDef.New(c30, IsmConcreteCompressiveStrengthTest.Cylinder, 30, 22.5, IsmConcretePropertyCalc.UserDefined, 22500, 20000, 0.2, 2400),
                    IsmConcreteMixDef.New(c40, (IsmConcreteCompressiveStrengthTest)2, 40, 30, (IsmConcretePropertyCalc)2, 30000, 25000, 0.25, 2500, true, 2, 3),
                });
            }
            IIsmConcrete[] concretes = model.GetConcretes().ToArray();
            Assert.Equal(new object[] { "C30", IsmConcreteCompressiveStrengthTest.Cylinder, 30.0, 22.5, IsmConcretePropertyCalc.UserDefined, 22500.0, 20000.0, 0.2, 2400.0 },
                new object[] { concretes[0].Name, concretes[0].CompressiveStrengthTest, concretes[0].CompressiveStrength, concretes[0].FirstLoadCompressiveStrength,
                    concretes[0].ElasticModulusCalc, concretes[0].SpecifiedElasticModulus, concretes[0].FirstLoadSpecifiedElasticModulus, concretes[0].PoissonsRatio, concretes[0].UnitMass });
            Assert.Equal(new object[] { "C40", 40.0, (IsmConcretePropertyCalc)2 }, new object[] { concretes[1].Name, concretes[1].CompressiveStrength, concretes[1].ElasticModulusCalc });
            IIsmSurfaceMember mixSlab = model.GetSurfaceMembers().Single();
            Assert.Equal(new object[] { "foo", story, concretes[1], 1.0, 0.0, IsmSurfaceMemberUse.Slab, IsmSurfaceMemberSystemKind.TwoWaySlab, "2 3 3, 3 3 3, 3 4 3, 2 4 3, 2 3 3" },
                new object[] { mixSlab.Name, mixSlab.Story, ((IIsmSurfaceMemberRegion)mixSlab).Material, mixSlab.Thickness, mixSlab.Offset, mixSlab.Use, mixSlab.SystemKind, Text(mixSlab.GetPlanarBoundary()) });

            // A slab with its modifiers and openings (a null opening adds nothing).
            IsmSlabDef slabDef = IsmSlabDef.New("S1", Module1.MakeRectangle(0, 0, 8, 6), 3.0, 0.25, 0.05, IsmPlacementSurface.Top, P(1, 0, 0), "C30",
                new[] { IsmSlabModifierDef.New("M1", Module1.MakeRectangle(1, 1, 2, 2), 3.0, 0.4, 0, IsmPlacementSurface.Bottom, P(0, 1, 0), "C40", 7) },
                new[] { IsmSlabOpeningDef.New("O1", Module1.MakeRectangle(4, 4, 5, 5), 3.0), null, IsmSlabOpeningDef.New("O2", Module1.MakeRectangle(6, 1, 7, 2), 3.0) });
            IIsmSurfaceMember slab = Module1.AddSlabFromDef(story, slabDef);
            // The boundary (0,0)-(8,6) is placed at the story elevation of 3, with thickness 0.25
            // and offset 0.05. The r-axis (1,0,0) is kept.
            Assert.Equal(new object[] { "S1", story, concretes[0], 0.25, 0.05, IsmPlacementSurface.Top, "1 0 0", "0 0 3, 8 0 3, 8 6 3, 0 6 3, 0 0 3" },
                new object[] { slab.Name, slab.Story, ((IIsmSurfaceMemberRegion)slab).Material, slab.Thickness, slab.Offset, slab.PlacementSurface, Text(slab.RAxisOrientation), Text(slab.GetPlanarBoundary()) });
            IIsmSurfaceMemberModifier modifier = slab.Modifiers.Single();
            Assert.Equal(new object[] { 7, concretes[1], 0.4, IsmPlacementSurface.Bottom, "1 1 3, 2 1 3, 2 2 3, 1 2 3, 1 1 3" },
                new object[] { modifier.ModificationPriority, modifier.Material, modifier.Thickness, modifier.PlacementSurface, Text(modifier.GetPlanarBoundary()) });
            Assert.Equal(new[] { "4 4 3, 5 4 3, 5 5 3, 4 5 3, 4 4 3", "6 1 3, 7 1 3, 7 2 3, 6 2 3, 6 1 3" },
                model.GetObjects().OfType<IIsmSurfaceMemberOpening>().Where(o => o.SurfaceMember == slab).Select(o => Text(o.GetPlanarBoundary())));

            // Curve members: a column's section is a rectangle or, without width, a circle; only
            // curved-element members go on the story; the material is found by name.
            int count = model.GetObjects().Count;
            Assert.Null(Module1.CreateCurveMemberFromDef(null, story, "C30"));
            Assert.Equal(count, model.GetObjects().Count);
            var columnDef = new IsmCurveMemberDef { m_testName = "C1", m_Use = IsmCurveMemberUse.Column, m_Location = Geometry.NewLineSegment3D(0, 0, 0, 0, 0, 3), m_orientation = P(0, 1, 0),
                m_PlacementPoint = IsmSectionPlacementPoint.MiddleCenter, m_columnDepth = 0.5, m_width = 0.3 };
            IIsmCurveMember column = Module1.CreateCurveMemberFromDef(columnDef, story, "C40");
            double depth, width, diameter;
            ((IIsmParametricSection)column.Section).GetSolidRectangleDimensions(out depth, out width);
            // The column gets a rectangle with depth 0.5 from m_columnDepth and width 0.3. Its
            // system kind is 200 and its Story stays null.
            Assert.Equal(new object[] { "C1", IsmCurveMemberUse.Column, "0 0 0, 0 0 3", "0 1 0", IsmSectionPlacementPoint.MiddleCenter, (IsmCurveMemberSystemKind)200, null, concretes[1], IsmParametricShapeKind.Rectangle, 0.5, 0.3 },
                new object[] { column.Name, column.Use, Text(column.Location), Text(column.Orientation), column.PlacementPoint, column.SystemKind, column.Story, column.Material,
                    ((IIsmParametricSection)column.Section).ParametricShapeKind(), depth, width });
            // With width 0, the section becomes a circle whose diameter is the column depth, 0.5.
            columnDef.m_width = 0;
            ((IIsmParametricSection)Module1.CreateCurveMemberFromDef(columnDef, story, "C40").Section).GetSolidCircleDimensions(out diameter);
            Assert.Equal(0.5, diameter);
            var curveDef = new IsmCurveMemberDef { m_Use = IsmCurveMemberUse.CurvedElementCurve, m_Location = Geometry.NewLineSegment3D(0, 0, 3, 6, 0, 3), m_beamThickness = 0.6, m_width = 0.4, m_MirrorShapeAboutYAxis = true };
            // The material "none" is not found, so Material stays null. The missing name becomes
            // "<unnamed>", m_beamThickness 0.6 becomes the rectangle's depth and the mirror flag
            // is kept.
            IIsmCurveMember curve = Module1.CreateCurveMemberFromDef(curveDef, story, "none");
            ((IIsmParametricSection)curve.Section).GetSolidRectangleDimensions(out depth, out width);
            Assert.Equal(new object[] { "<unnamed>", story, null, true, IsmParametricShapeKind.Rectangle, 0.6, 0.4 },
                new object[] { curve.Name, curve.Story, curve.Material, curve.MirrorShapeAboutYAxis, ((IIsmParametricSection)curve.Section).ParametricShapeKind(), depth, width });
        }

        [Fact]
        public void HasSameComparesSetValuesWithTheEngineObjectsAndLeavesNoTemporaryObject()
        {
            IIsmModel model = IsmTestHost.Api().CreateModel();
            IIsmConcrete concrete = Module1.CreateConcrete(model, "C30", IsmConcreteCompressiveStrengthTest.Cylinder, 30, 22.5, IsmConcretePropertyCalc.UserDefined, 22500, 20000, 0.2, 2400);
            IIsmRebarMaterial rebarMaterial = model.AddRebarMaterial(null);
            rebarMaterial.Area = 0.0005;
            rebarMaterial.YieldStress = 4.2e8;
            rebarMaterial.SetProperty("Coating", (IsmRebarCoating)1);
            IIsmLoadCase loadCase = model.AddLoadCase(null);
            loadCase.LoadCause = (IsmLoadCause)130;
            loadCase.AnalysisKind = IsmAnalysisKind.Factored;
            loadCase.IncludesSelfWeightLoads = true;
            ValueType data = ModelObjectTests.ModelData(model);
            // Taken before the comparisons, so the assertion at the end shows that they add no
            // object.
            int count = model.GetObjects().Count;

            // CompressiveStrength 30.2 against 30 is 0.67% off, within 1%. SpecifiedElasticModulus
            // 23300 against 22500 is about 3.6% off, within 4%.
            EngineObject engineConcrete = Engine("CompressiveStrengthTest", IsmConcreteCompressiveStrengthTest.Cylinder, "CompressiveStrength", 30.2,
                "FirstLoadCompressiveStrength", 22.5, "ElasticModulusCalc", IsmConcretePropertyCalc.UserDefined, "SpecifiedElasticModulus", 23300.0,
                "FirstLoadSpecifiedElasticModulus", 20000.0, "PoissonsRatio", 0.2, "UnitMass", 2400.0, "UnitMassForLoads", 2500.0);
            Func<bool> sameConcrete = () => WithSlot(engineConcrete, slot => Module1.HasSameConcreteProperties(concrete, H(slot), model));
            // Within 1% (elastic moduli 4%); the existing concrete has no UnitMassForLoads to compare.
            Assert.True(sameConcrete());
            // 23500 against 22500 is about 4.4% off, outside 4%.
            engineConcrete.Properties["SpecifiedElasticModulus"] = 23500.0;
            Assert.False(sameConcrete());
            engineConcrete.Properties["SpecifiedElasticModulus"] = 22500.0;
            // A different calculation kind is false. The engine having none while the concrete has
            // one is also false, and both having none matches.
            engineConcrete.Properties["ElasticModulusCalc"] = (IsmConcretePropertyCalc)2;
            Assert.False(sameConcrete());
            engineConcrete.Properties.Remove("ElasticModulusCalc");
            Assert.False(sameConcrete());
            concrete.ElasticModulusCalc = null;
            Assert.True(sameConcrete());

            // An area of 0.000504 against 0.0005 is 0.8% off, within 1%. The coating must match
            // exactly, and a yield stress of 4.0e8 against 4.2e8, about 4.8%, does not match.
            EngineObject engineRebar = Engine("Area", 0.000504, "YieldStress", 4.2e8, "Coating", (IsmRebarCoating)1);
            Func<bool> sameRebar = () => WithSlot(engineRebar, slot => Module1.HasSameRebarMaterial(rebarMaterial, H(slot), model));
            Assert.True(sameRebar());
            engineRebar.Properties["Coating"] = (IsmRebarCoating)2;
            Assert.False(sameRebar());
            engineRebar.Properties["Coating"] = (IsmRebarCoating)1;
            engineRebar.Properties["YieldStress"] = 4.0e8;
            Assert.False(sameRebar());

            EngineObject loading = Engine("AnalysisKind", IsmAnalysisKind.Factored, "IncludesSelfWeightLoads", true);
            // Loading type 3 maps to cause 130, the cause of loadCase, while type 4 maps to 120,
            // as in the mapping test.
            loading.LoadingType = (ALoadingType.Type)3;
            Func<bool> sameLoadCase = () => WithSlot(loading, slot => Module1.HasSameLoadCase(loadCase, H(slot), data));
            Assert.True(sameLoadCase());
            loading.LoadingType = (ALoadingType.Type)4;
            Assert.False(sameLoadCase());
            // Once loadCase has no cause, the loading type is not compared, but
            // IncludesSelfWeightLoads still is.
            loadCase.LoadCause = null;
            Assert.True(sameLoadCase());
            loading.Properties["IncludesSelfWeightLoads"] = false;
            Assert.False(sameLoadCase());

            Assert.Equal(count, model.GetObjects().Count);
            // The model still holds only the three objects, in the order they were created.
            Assert.Equal(new object[] { concrete, rebarMaterial, loadCase }, model.GetObjects());
        }
    }
}
