/*
 * Drives Module1's repository writers, story readers, filter-argument builders, normalising
 * passes, and unit and session setup, then reads back what they produced. Write pins the
 * repository path and story name and hands both to a writer as NativeBuffers. ReadBack switches
 * the shared api to millimetres and reads the file, and Names and Sorted give ordinally sorted
 * name lists to compare against. WriteTwoStoryModel and WriteModelToNormalise build fixture
 * repositories in millimetres through the same api. Every temporary path goes into m_paths, which
 * Dispose deletes before putting the api back in metres and radians. Several tests reset
 * process-wide flags and the application name in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Bentley.Structural.Concept;
using Bentley.Structural.Ism.Api_4_0;
using Tests.Ism;
using Xunit;

namespace Tests.Concept
{
    // The module's repository jobs as the engine calls them: it writes the verification repositories
    // for a story, reads a story back through StandardConceptFilter (IsmFilters.dll beside the module)
    // and normalises the model read; and it starts the ISM session and sets its units. Module1 keeps
    // one api for the process (IsmApi.GetApi), the one that IsmTestHost.Api() hands out, whose units
    // each test sets before it reads lengths (tests/xunit.runner.json runs the classes one by one).
    public unsafe class RepositoryTests : IDisposable
    {
        /// <summary>
        /// Matches the repository entry points of Module1 used below, so they can be kept in
        /// dictionaries and passed to Write.
        /// </summary>
        unsafe delegate void RepositoryWriter(NativeBuffer* ismRepPath, NativeBuffer* storyName);

        /// <summary>
        /// The same string BuildFilterArguments produces for the class name, given to
        /// ReadModelWithFilter.
        /// </summary>
        const string FilterClass = "Bentley.Structural.Concept.StandardConceptFilter";
        readonly IIsmApi m_api = IsmTestHost.Api();
        readonly List<string> m_paths = new List<string>();

        public void Dispose()
        {
            foreach (string path in m_paths)
                File.Delete(path);
            // The units the api starts with.
            m_api.SetApiUnits(IsmLengthUnit.Meter, IsmForceUnit.Newton, IsmMassUnit.Kilogram, IsmAngleUnit.Radian, IsmTemperatureUnit.Centigrade);
        }

        void SetMillimetres()
        {
            // Millimetres, plus degrees and CentigradeCelsius, unlike the starting units Dispose
            // restores.
            m_api.SetApiUnits(IsmLengthUnit.Millimeter, IsmForceUnit.Newton, IsmMassUnit.Kilogram, IsmAngleUnit.Degree, IsmTemperatureUnit.CentigradeCelsius);
        }

        string NewPath()
        {
            // Registered before the file is used, so Dispose deletes it even when the test fails
            // part way.
            string path = IsmTestHost.TempPath();
            m_paths.Add(path);
            return path;
        }

        // The engine hands Module1 its texts as NativeBuffers over zero-terminated characters.
        string Write(RepositoryWriter writer, string storyName)
        {
            string path = NewPath();
            // fixed pins both strings while the writer runs. A pinned .NET string's characters are
            // followed by a zero, which is the terminator the buffers expect. The pointers are
            // valid only inside this block, so the call must happen here.
            fixed (char* pathChars = path)
            fixed (char* storyChars = storyName)
            {
                NativeBuffer pathBuffer = new NativeBuffer();
                pathBuffer.Text.Chars = pathChars;
                NativeBuffer storyBuffer = new NativeBuffer();
                storyBuffer.Text.Chars = storyChars;
                writer(&pathBuffer, &storyBuffer);
            }
            return path;
        }

        // Reads the repository back unfiltered, in mm.
        IIsmModel ReadBack(string path)
        {
            // The units are set first so that the lengths the tests compare come out in
            // millimetres.
            SetMillimetres();
            return m_api.ReadRepositoryWithoutUi(path, null, null, null);
        }

        static int Count(IIsmModel model, IsmObjectType type)
        {
            return model.GetObjects().Count(o => o.IsmType == type);
        }

        static IList<string> Names<T>(IEnumerable<T> objects) where T : IIsmObject
        {
            // Null names count as empty. The ordinal sort puts "Ism-T10" before "Ism-T8", because
            // '1' sorts before '8', and the expected arrays follow that order.
            return objects.Select(o => o.Name ?? "").OrderBy(n => n, StringComparer.Ordinal).ToList();
        }

        static string[] Sorted(params string[] names)
        {
            return names.OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        #region Verification repositories

        [Fact]
        public void RunTestsWriteTheStoryTheirBarsLieIn()
        {
            SetMillimetres();
            // Each key is both the suffix of the story name and the key of the expected bar count.
            var writers = new Dictionary<string, RepositoryWriter>
            {
                ["2"] = Module1.RunTest1020_15_1_2,
                ["3"] = Module1.RunTest1020_15_1_3,
                ["4"] = Module1.RunTest1020_15_1_4,
            };
            foreach (var writer in writers)
            {
                IIsmModel model = ReadBack(Write(writer.Value, "Level T" + writer.Key));
                // Single fails the test unless the repository holds exactly one story.
                IIsmStory story = model.GetStories().Single();
                Assert.Equal("Level T" + writer.Key, story.Name);
                Assert.Equal(new[] { "lower slab", "upper slab" }, Names(model.GetSurfaceMembers()));
                Assert.Equal(new[] { "beam" }, Names(model.GetCurveMembers()));
                Assert.Equal(new[] { "Ism-T10", "Ism-T8" }, Names(model.GetObjects().OfType<IIsmRebarMaterial>()));

                IIsmRectangleTieRebar tie = model.GetRectangleTieRebars().Single();
                Assert.Equal("Ism-T8", tie.Material.Name);
                Assert.Equal(new[] { "upper slab" }, Names(tie.Members));
                IIsmOpenUTieRebar uTie = model.GetOpenUTieRebars().Single();
                Assert.Equal(new[] { "beam", "lower slab" }, Names(uTie.Members));
                // Every bar lies in the story's plane.
                var bars = model.GetObjects().OfType<IIsmPerpendicularRebar>().ToList();
                Assert.All(bars, bar => Assert.Equal(story.ReferenceElevation.Value, bar.LayoutPath.StartPoint.Z, 6));
                // The totals of 2, 4 and 6 count perpendicular bars of every kind for the three
                // tests.
                Assert.Equal(new Dictionary<string, int> { ["2"] = 2, ["3"] = 4, ["4"] = 6 }[writer.Key], bars.Count);
            }
            // 1020.15.1.4: two straight bars of the lower slab cross on the U tie's line.
            IIsmModel crossing = ReadBack(Write(Module1.RunTest1020_15_1_4, "Level X"));
            var lower = crossing.GetStraightPerpendicularRebars().Where(b => b.Members.Any(m => m.Name == "beam")).ToList();
            Assert.Equal(2, lower.Count);
            // Averaging start and end y gives each bar's midpoint, which must be 1000 mm for both
            // bars.
            Assert.All(lower, b => Assert.Equal(1000.0, (b.LayoutPath.StartPoint.Y + b.LayoutPath.EndPoint.Y) / 2, 6));
        }

        [Fact]
        public void RunTest5WritesASlabWithOpeningsBetweenThreeStories()
        {
            // No SetMillimetres runs before Write here; ReadBack sets it before reading, so the
            // asserted lengths are in millimetres.
            IIsmModel model = ReadBack(Write(Module1.RunTest1020_15_1_5, "Level F"));
            // Sorted orders the expected names the same way Names does.
            Assert.Equal(Sorted("Level F", "Below-Level F", "Above-Level F"), Names(model.GetStories()));
            Assert.Equal(3141.0, model.GetStories().Single(s => s.Name == "Level F").ReferenceElevation.Value, 6);
            Assert.Equal(new[] { "IsmTest-30" }, Names(model.GetConcretes()));
            IIsmSurfaceMember slab = model.GetSurfaceMembers().Single();
            Assert.Equal(2, Count(model, IsmObjectType.SurfaceMemberOpening));
            // Ten perpendicular bars in all: 4 open U ties, 3 rectangle ties and 3 straight bars.
            Assert.Equal(4, model.GetOpenUTieRebars().Count);
            Assert.Equal(3, model.GetRectangleTieRebars().Count);
            Assert.Equal(3, model.GetStraightPerpendicularRebars().Count);
            // The bars up to X = 5000 are tied to the wall as well as to the slab.
            IIsmCurveMember wall = model.GetCurveMembers().Single();
            var bars = model.GetObjects().OfType<IIsmPerpendicularRebar>().ToList();
            Assert.All(bars, bar => Assert.Contains(slab, bar.Members));
            // Only bars whose members include the wall are kept, and their start x values are
            // sorted before comparing.
            Assert.Equal(new[] { 1000.0, 2000, 3000, 4000, 5000 },
                bars.Where(b => b.Members.Contains(wall)).Select(b => b.LayoutPath.StartPoint.X).OrderBy(x => x));
        }

        [Fact]
        public void RepForStoryWritesTheSlabAndColumnsOfItsModel()
        {
            var writers = new Dictionary<string, RepositoryWriter>
            {
                ["Import"] = Module1.ImportRepForStory,
                ["Export"] = Module1.ExportRepForStory,
                ["Validate"] = Module1.ValidateRepForStory,
                ["Refresh"] = Module1.RefreshRepForStory,
                ["Check"] = Module1.CheckRepForStory,
                ["Read"] = Module1.ReadRepForStory,
                ["Write"] = Module1.WriteRepForStory,
            };
            // slab outline, openings, columns
            var expected = new Dictionary<string, Tuple<string, int, int>>
            {
                ["Import"] = Tuple.Create("SLAB_RECT_BOUNDARY", 5, 4),
                ["Export"] = Tuple.Create("SLAB_RECT_FOR_ARC", 2, 4),
                ["Validate"] = Tuple.Create("SLAB_CONCAVE_OUTTRIM_MIDDLE", 2, 4),
                ["Refresh"] = Tuple.Create("SLAB_RECT_BOUNDARY", 3, 4),
                ["Check"] = Tuple.Create("SLAB_RECT_SELVIZA_ENDD_VERTICAL", 0, 5),
                ["Read"] = Tuple.Create("SLAB_RECT_SELVIZA_EEND_VERTICAL", 0, 8),
                ["Write"] = Tuple.Create("SLAB_CONCAVE_JOIN_OPENING_1", 0, 5),
            };
            foreach (var writer in writers)
            {
                string storyName = writer.Key + " level";
                IIsmModel model = ReadBack(Write(writer.Value, storyName));
                IIsmStory story = model.GetStories().Single();
                Assert.Equal(storyName, story.Name);
                IIsmSurfaceMember slab = model.GetSurfaceMembers().Single();
                Assert.Equal(expected[writer.Key].Item1, slab.Name);
                Assert.Same(story, slab.Story);
                Assert.Equal("IsmTest-30", slab.Material.Name);
                Assert.All(slab.GetPlanarBoundary().ControlPoints(), p => Assert.Equal(story.ReferenceElevation.Value, p.Z, 6));
                Assert.Equal(expected[writer.Key].Item2, Count(model, IsmObjectType.SurfaceMemberOpening));
                IList<IIsmCurveMember> columns = model.GetCurveMembers();
                // Names sorts ordinally, which would put C10 before C2. The stable sort by length
                // that follows restores C1, C2, … order, matching Enumerable.Range.
                Assert.Equal(Enumerable.Range(1, expected[writer.Key].Item3).Select(i => "C" + i).ToArray(), Names(columns).OrderBy(n => n.Length).ToArray());
                Assert.All(columns, column =>
                {
                    Assert.True(IsmUtil.IsColumn(column));
                    Assert.Same(story, column.Story);
                    // Each column runs from the ground at z = 0 up to the story's elevation.
                    Assert.Equal(0.0, column.Location.StartPoint.Z, 6);
                    Assert.Equal(story.ReferenceElevation.Value, column.Location.EndPoint.Z, 6);
                });
            }
        }

        #endregion

        #region Reading a story back

        // In mm: Level 1 (3000) with slab S1, beam B1 and column C1 standing on the ground under
        // them, Level 2 (6000) with slab S2 and beam B2, both in substructure Part A.
        string WriteTwoStoryModel(out IIsmStory level1)
        {
            SetMillimetres();
            IIsmModel model = m_api.CreateModel();
            level1 = AddStory(model, "Level 1", 3000);
            IIsmStory level2 = AddStory(model, "Level 2", 6000);
            IIsmConcrete concrete = model.AddConcrete(null);
            concrete.Name = "C30";
            AddSlab(model, "S1", level1, concrete, 3000);
            AddCurveMember(model, "B1", IsmCurveMemberUse.Beam, level1, concrete, 0, 0, 3000, 6000, 0, 3000);
            // C1 has no story, yet it is read back with Level 1 as a support beneath it.
            AddCurveMember(model, "C1", IsmCurveMemberUse.Column, null, concrete, 0, 0, 0, 0, 0, 3000);
            IIsmSubStructure partA = model.AddSubStructure(null);
            partA.Name = "Part A";
            // S2 and B2 are added while Part A is active, which puts them in it; the active
            // substructure is cleared afterwards.
            model.ActiveSubStructure = partA;
            AddSlab(model, "S2", level2, concrete, 6000);
            AddCurveMember(model, "B2", IsmCurveMemberUse.Beam, level2, concrete, 0, 0, 6000, 6000, 0, 6000);
            model.ActiveSubStructure = null;
            string path = NewPath();
            m_api.CreateRepository(path, model, "two stories");
            return path;
        }

        static IIsmStory AddStory(IIsmModel model, string name, double elevation)
        {
            IIsmStory story = model.AddStory(null);
            story.Name = name;
            // The elevation is taken in whatever units the api holds when it is set.
            story.ReferenceElevation = elevation;
            return story;
        }

        IIsmSurfaceMember AddSlab(IIsmModel model, string name, IIsmStory story, IIsmConcrete material, double z)
        {
            IIsmSurfaceMember slab = model.AddSurfaceMember(null);
            slab.Name = name;
            slab.Use = IsmSurfaceMemberUse.Slab;
            // A 6000 by 6000 outline at height z, 200 thick.
            slab.SetPlanarBoundary(IsmTestHost.Rectangle(0, 0, 6000, 6000, z));
            slab.Thickness = 200;
            slab.Material = material;
            slab.Story = story;
            return slab;
        }

        IIsmCurveMember AddCurveMember(IIsmModel model, string name, IsmCurveMemberUse use, IIsmStory story, IIsmConcrete material,
            double x0, double y0, double z0, double x1, double y1, double z1)
        {
            IIsmCurveMember member = model.AddCurveMember(null);
            member.Name = name;
            member.Use = use;
            member.Location = m_api.GeometryApi.NewLineSegment3D(x0, y0, z0, x1, y1, z1);
            member.Material = material;
            member.Story = story;
            // A beam's section points up, a column's along X.
            member.Orientation = use == IsmCurveMemberUse.Column ? IsmTestHost.Point(1, 0, 0) : IsmTestHost.Point(0, 0, 1);
            IIsmParametricSection section = model.AddParametricSection(null, IsmParametricShapeKind.Rectangle);
            // In ModelObjectTests the same call order gives the first value as depth and the
            // second as width.
            section.SetSolidRectangleDimensions(600, 300);
            member.Section = section;
            return member;
        }

        static void AssertMembers(IIsmModel model, string[] stories, string[] surfaceMembers, string[] curveMembers)
        {
            // Each expected array must already be in the ordinal order Names produces.
            Assert.Equal(stories, Names(model.GetStories()));
            Assert.Equal(surfaceMembers, Names(model.GetSurfaceMembers()));
            Assert.Equal(curveMembers, Names(model.GetCurveMembers()));
        }

        [Fact]
        public void ReadModelByStoryAndSubStructureKeepsTheNamedLevelWithItsSupports()
        {
            IIsmStory level1;
            string path = WriteTwoStoryModel(out level1);
            // Level 1 is read with no substructure, and the storyless column comes along as a
            // support.
            AssertMembers(Module1.ReadModelByStoryAndSubStructure(path, "Level 1", null), new[] { "Level 1" }, new[] { "S1" }, new[] { "B1", "C1" });
            AssertMembers(Module1.ReadModelByStoryAndSubStructure(path, "Level 2", "Part A"), new[] { "Level 2" }, new[] { "S2" }, new[] { "B2" });
            // No member of Level 1 is in Part A; an empty substructure name filters by none.
            AssertMembers(Module1.ReadModelByStoryAndSubStructure(path, "Level 1", "Part A"), new[] { "Level 1" }, new string[0], new string[0]);
            AssertMembers(Module1.ReadModelByStoryAndSubStructure(path, "Level 1", ""), new[] { "Level 1" }, new[] { "S1" }, new[] { "B1", "C1" });
        }

        [Fact]
        public void ReadModelByFilterModeFindsTheStoryById()
        {
            IIsmStory level1;
            string path = WriteTwoStoryModel(out level1);
            // Both values of useExtendedUi must give the same models.
            foreach (bool useExtendedUi in new[] { false, true })
            {
                // CreateConcept finds Level 1 by its id and, with RemoveSupportMembers, drops the
                // column C1.
                AssertMembers(Module1.ReadModelByFilterMode(StandardConceptFilter.FilterMode.CreateConcept, path, null, level1.Id, null, null,
                    StandardConceptFilter.FilterSupportMembers.RemoveSupportMembers, StandardConceptFilter.FilterBalanceLoadCase.RemoveBalanceLoadCase, useExtendedUi),
                    new[] { "Level 1" }, new[] { "S1" }, new[] { "B1" });
                // UpdateConcept is given the name Level 2 but the id of Level 1, and reads Level
                // 1, so the id wins. KeepSupportMembers keeps C1.
                AssertMembers(Module1.ReadModelByFilterMode(StandardConceptFilter.FilterMode.UpdateConcept, path, "Level 2", level1.Id, null, null,
                    StandardConceptFilter.FilterSupportMembers.KeepSupportMembers, StandardConceptFilter.FilterBalanceLoadCase.KeepBalanceLoadCase, useExtendedUi),
                    new[] { "Level 1" }, new[] { "S1" }, new[] { "B1", "C1" });
                // FilterByLevel has no id and goes by the name Level 2. The fixture has no load
                // cases, so the balance-load-case choice changes nothing here.
                AssertMembers(Module1.ReadModelByFilterMode(StandardConceptFilter.FilterMode.FilterByLevel, path, "Level 2", null, null, null,
                    StandardConceptFilter.FilterSupportMembers.IncludeSupportMembers, StandardConceptFilter.FilterBalanceLoadCase.IncludeOnlyBalanceLoadCases, useExtendedUi),
                    new[] { "Level 2" }, new[] { "S2" }, new[] { "B2" });
            }
        }

        [Fact]
        public void ReadModelBySupportMembersKeepsEveryStory()
        {
            IIsmStory level1;
            string path = WriteTwoStoryModel(out level1);
            // Every story stays; only whether the column is included follows the setting.
            AssertMembers(Module1.ReadModelBySupportMembers(path, StandardConceptFilter.FilterSupportMembers.IncludeSupportMembers),
                new[] { "Level 1", "Level 2" }, new[] { "S1", "S2" }, new[] { "B1", "B2", "C1" });
            AssertMembers(Module1.ReadModelBySupportMembers(path, StandardConceptFilter.FilterSupportMembers.RemoveSupportMembers),
                new[] { "Level 1", "Level 2" }, new[] { "S1", "S2" }, new[] { "B1", "B2" });
        }

        [Fact]
        public void ReadModelWithFilterReadsThroughTheFilterBesideTheModule()
        {
            IIsmStory level1;
            string path = WriteTwoStoryModel(out level1);
            string filterDllPath = Module1.GetFilterDllPath();
            // Any backslashes in the returned path are turned into this platform's separator
            // before the file is checked.
            Assert.True(File.Exists(filterDllPath.Replace('\\', Path.DirectorySeparatorChar)));
            foreach (bool useExtendedUi in new[] { false, true })
                AssertMembers(Module1.ReadModelWithFilter(path, filterDllPath, FilterClass, "Verification name:\"Level 2\" KeepSupportMembers", useExtendedUi),
                    new[] { "Level 2" }, new[] { "S2" }, new[] { "B2" });
        }

        [Fact]
        public void FilterArgumentsNameTheFilterAndItsInitializer()
        {
            string dll = null, className = null, initializer = null;
            // The plain builder takes only the support-member setting and yields InfoOnly followed
            // by that setting.
            Module1.BuildFilterArguments(StandardConceptFilter.FilterSupportMembers.RemoveSupportMembers, ref dll, ref className, ref initializer);
            Assert.Equal(Module1.GetFilterDllPath(), dll);
            Assert.Equal(typeof(StandardConceptFilter).FullName, className);
            Assert.Equal(Tokens("InfoOnly RemoveSupportMembers"), Tokens(initializer));

            var level = StandardConceptFilter.FilterMode.FilterByLevel;
            var keep = StandardConceptFilter.FilterSupportMembers.KeepSupportMembers;
            var remove = StandardConceptFilter.FilterBalanceLoadCase.RemoveBalanceLoadCase;
            // FilterByLevel goes by names: the story and substructure names are quoted and both
            // ids are ignored. It prints as Verification, a name for the same value, which Tokens
            // makes compare equal.
            Module1.BuildModeFilterArguments(level, "Level 1", "s1", "Part A", "p1", keep, remove, ref dll, ref className, ref initializer);
            Assert.Equal(Tokens("Verification name:\"Level 1\" SubStructureName:\"Part A\" KeepSupportMembers RemoveBalanceLoadCase"), Tokens(initializer));
            // A null story name adds no name, an empty one an empty name; an empty substructure name adds none.
            Module1.BuildModeFilterArguments(level, null, null, "", null, keep, remove, ref dll, ref className, ref initializer);
            Assert.Equal(Tokens("Verification KeepSupportMembers RemoveBalanceLoadCase"), Tokens(initializer));
            Module1.BuildModeFilterArguments(level, "", null, null, null, keep, remove, ref dll, ref className, ref initializer);
            Assert.Equal(Tokens("Verification name:\"\" KeepSupportMembers RemoveBalanceLoadCase"), Tokens(initializer));
            // The modes between take the story id, and a substructure id before its name.
            Module1.BuildModeFilterArguments(StandardConceptFilter.FilterMode.UpdateIsmFromRss, "Level 1", "s1", "Part A", "p1", keep, remove, ref dll, ref className, ref initializer);
            Assert.Equal(Tokens("UpdateIsmFromRss id:{s1} SubStructureId:{p1} KeepSupportMembers RemoveBalanceLoadCase"), Tokens(initializer));
            // A null story id still writes id:{}, and an empty substructure id falls back to the
            // substructure name.
            Module1.BuildModeFilterArguments(StandardConceptFilter.FilterMode.CreateConcept, null, null, "Part A", "", keep, remove, ref dll, ref className, ref initializer);
            Assert.Equal(Tokens("CreateConcept id:{} SubStructureName:\"Part A\" KeepSupportMembers RemoveBalanceLoadCase"), Tokens(initializer));
            // The info-only mode takes neither.
            Module1.BuildModeFilterArguments(StandardConceptFilter.FilterMode.InfoOnly, "Level 1", "s1", "Part A", "p1", keep, remove, ref dll, ref className, ref initializer);
            Assert.Equal(Tokens("InfoOnly KeepSupportMembers RemoveBalanceLoadCase"), Tokens(initializer));
        }

        // The initializer's tokens, each enum name as its enum and value, since an alias of a value
        // may print as either of its names.
        static string Tokens(string initializer)
        {
            var enums = new[] { typeof(StandardConceptFilter.FilterMode), typeof(StandardConceptFilter.FilterSupportMembers), typeof(StandardConceptFilter.FilterBalanceLoadCase) };
            // Splitting on spaces breaks a quoted name such as "Level 1" in two, but neither piece
            // is an enum name, so both pass through and are joined back with the same space. An
            // enum token becomes Type=number, so two names of one value compare equal.
            return string.Join(" ", initializer.Split(' ').Select(token => enums.Where(type => Enum.IsDefined(type, token))
                .Select(type => type.Name + "=" + Convert.ToInt32(Enum.Parse(type, token))).DefaultIfEmpty(token).First()));
        }

        #endregion

        #region Normalising the model read

        // In mm, on Level 1 (3000): slab S1 (C30) drawn clockwise from (6000, 0) with modifiers M1
        // (no material), M2 (C40) and M3 (C30), a U tie drawn from x = 6000 to 0, wall W1 under it,
        // beam B1 without and beam B2 with a placement point, and column C1 drawn downwards.
        string WriteModelToNormalise()
        {
            SetMillimetres();
            IIsmModel model = m_api.CreateModel();
            IIsmStory level1 = AddStory(model, "Level 1", 3000);
            IIsmConcrete c30 = model.AddConcrete(null);
            c30.Name = "C30";
            IIsmConcrete c40 = model.AddConcrete(null);
            c40.Name = "C40";
            IIsmSurfaceMember slab = AddSlab(model, "S1", level1, c30, 3000);
            slab.SetPlanarBoundary(m_api.GeometryApi.NewClosedPolyline3D(new[] { IsmTestHost.Point(6000, 0, 3000), IsmTestHost.Point(0, 0, 3000),
                IsmTestHost.Point(0, 6000, 3000), IsmTestHost.Point(6000, 6000, 3000) }));
            // Three regions over the same square: M1 with no material, M2 with another concrete,
            // and M3 with the slab's own.
            foreach (var modifier in new[] { Tuple.Create("M1", (IIsmConcrete)null), Tuple.Create("M2", c40), Tuple.Create("M3", c30) })
            {
                IIsmSurfaceMemberModifier region = slab.AddModifier(null);
                region.Name = modifier.Item1;
                region.Material = modifier.Item2;
                region.SetPlanarBoundary(IsmTestHost.Rectangle(1000, 1000, 2000, 2000, 3000));
            }
            Module1.CreateOpenUTieRebar(slab, IsmTestHost.Point(6000, 1000, 3000), IsmTestHost.Point(0, 1000, 3000), 100, 100, 100, model.AddRebarMaterial(null));
            IIsmSurfaceMember wall = model.AddSurfaceMember(null);
            wall.Name = "W1";
            wall.Use = IsmSurfaceMemberUse.Wall;
            wall.SetPlanarBoundary(m_api.GeometryApi.NewClosedPolyline3D(new[] { IsmTestHost.Point(0, 0, 0), IsmTestHost.Point(6000, 0, 0),
                IsmTestHost.Point(6000, 0, 3000), IsmTestHost.Point(0, 0, 3000) }));
            wall.Thickness = 200;
            wall.Material = c30;
            AddCurveMember(model, "B1", IsmCurveMemberUse.Beam, level1, c30, 0, 6000, 3000, 6000, 6000, 3000);
            AddCurveMember(model, "B2", IsmCurveMemberUse.Beam, level1, c30, 6000, 0, 3000, 6000, 6000, 3000).PlacementPoint = IsmSectionPlacementPoint.BottomLeft;
            AddCurveMember(model, "C1", IsmCurveMemberUse.Column, null, c30, 6000, 6000, 3000, 6000, 6000, 0);
            string path = NewPath();
            m_api.CreateRepository(path, model, "to normalise");
            return path;
        }

        static IIsmMaterial RegionMaterial(IIsmModel model, string name)
        {
            // Single fails unless exactly one region has the name.
            return model.GetObjects().OfType<IIsmSurfaceMemberModifier>().Single(m => m.Name == name).Material;
        }

        [Fact]
        public void TheModelReadIsNormalised()
        {
            IIsmModel model = Module1.ReadModelByStoryAndSubStructure(WriteModelToNormalise(), "Level 1", null);
            // Set after the read so the lengths below come out in millimetres whatever the read
            // left set.
            SetMillimetres();
            IIsmSurfaceMember slab = model.GetSurfaceMembers().Single(m => m.Name == "S1");
            IIsmMaterial c30 = slab.Material;
            IIsmCurveMember column = model.GetCurveMembers().Single(m => m.Name == "C1");
            // Reading alone keeps the geometry as drawn: the column still starts at 3000, and both
            // the tie and the outline start at x = 6000.
            Assert.Equal(3000.0, column.Location.StartPoint.Z, 6);
            Assert.Equal(6000.0, model.GetOpenUTieRebars().Single().LayoutPath.StartPoint.X, 6);
            Assert.Equal(6000.0, slab.GetPlanarBoundary().StartPoint.X, 6);
            Assert.Null(RegionMaterial(model, "M1"));

            // This is the only call between the two sets of checks. After it, M1 has the slab's
            // material, M2 and M3 keep theirs, and the geometry checked below is reordered too.
            Module1.ApplyMaterialDefaults(model);
            Assert.Same(c30, RegionMaterial(model, "M1"));
            Assert.Equal("C40", RegionMaterial(model, "M2").Name);
            Assert.Same(c30, RegionMaterial(model, "M3"));
            // The slab's outline runs anticlockwise from its lowest corner, the U tie and the column upwards in x and z.
            IList<IIsmPoint3D> outline = slab.GetPlanarBoundary().ControlPoints();
            // Five points, the last repeating the first: (0,0), (6000,0), (6000,6000), (0,6000),
            // and back to (0,0).
            Assert.Equal(new[] { 0.0, 6000, 6000, 0, 0 }, outline.Select(p => p.X));
            Assert.Equal(new[] { 0.0, 0, 6000, 6000, 0 }, outline.Select(p => p.Y));
            Assert.Equal(0.0, model.GetOpenUTieRebars().Single().LayoutPath.StartPoint.X, 6);
            Assert.Equal(0.0, column.Location.StartPoint.Z, 6);
            Assert.Equal(3000.0, column.Location.EndPoint.Z, 6);

            // Region materials equal to the slab's are cleared, including the one just filled into
            // M1, while C40 stays.
            Module1.ClearMatchingMaterials(model);
            Assert.Null(RegionMaterial(model, "M1"));
            Assert.Equal("C40", RegionMaterial(model, "M2").Name);
            Assert.Null(RegionMaterial(model, "M3"));

            // Slabs and their regions are placed by their top, walls by their middle; beams by
            // their top centre and columns by their middle, unless they name a placement.
            Module1.ApplyPlacementDefaults(model);
            Assert.Equal(IsmPlacementSurface.Top, slab.PlacementSurface);
            Assert.All(slab.Modifiers, m => Assert.Equal(IsmPlacementSurface.Top, m.PlacementSurface));
            Assert.Equal(IsmPlacementSurface.Middle, model.GetSurfaceMembers().Single(m => m.Name == "W1").PlacementSurface);
            Assert.Equal(IsmSectionPlacementPoint.TopCenter, model.GetCurveMembers().Single(m => m.Name == "B1").PlacementPoint);
            Assert.Equal(IsmSectionPlacementPoint.BottomLeft, model.GetCurveMembers().Single(m => m.Name == "B2").PlacementPoint);
            Assert.Equal(IsmSectionPlacementPoint.MiddleCenter, column.PlacementPoint);
        }

        #endregion

        #region ISM session and units

        // A story's elevation, a concrete's strength and unit mass, set in the units current when
        // they are set.
        IIsmConcrete NewConcrete(IIsmModel model, double strength, double unitMass)
        {
            IIsmConcrete concrete = model.AddConcrete(null);
            concrete.CompressiveStrength = strength;
            concrete.UnitMass = unitMass;
            return concrete;
        }

        [Fact]
        public void ApiUnitsAreMetricOrFeetAndPounds()
        {
            IIsmModel model = m_api.CreateModel();
            // The api is in feet and pounds while elevation 10, strength 1 and unit mass 1 are
            // set.
            Module1.SetLargeScaleApiUnits();
            IIsmStory story = AddStory(model, "Level 1", 10);
            IIsmConcrete concrete = NewConcrete(model, 1, 1);
            Module1.SetMetricApiUnits();
            // Read back in metric: 10 ft is 3.048 m, 1 lbf/ft² is 4.4482216152605 N over 0.3048²
            // m², and 1 lb/ft³ is 0.45359237 kg over 0.3048³ m³.
            Assert.Equal(3.048, story.ReferenceElevation.Value, 9);
            Assert.Equal(4.4482216152605 / (0.3048 * 0.3048), concrete.CompressiveStrength.Value, 6);
            Assert.Equal(0.45359237 / Math.Pow(0.3048, 3), concrete.UnitMass.Value, 6);
            story.ReferenceElevation = 2;
            Module1.SetLargeScaleApiUnits();
            // The alternative metric setter, called after the feet setting, reads 2 back as 2, so
            // it also leaves lengths in metres.
            Module1.SetMetricApiUnitsAlt();
            Assert.Equal(2.0, story.ReferenceElevation.Value, 9);
            SetMillimetres();
            Assert.Equal(2000.0, story.ReferenceElevation.Value, 9);
        }

        string ApplicationNameWritten()
        {
            string path = NewPath();
            m_api.CreateRepository(path, m_api.CreateModel(), "name");
            // The Application attribute on the repository's root element holds the api's
            // application name at the time of writing.
            return XDocument.Load(path).Root.Attribute("Application").Value;
        }

        [Fact]
        public void InitializeApiUnitsNamesTheApplicationOnceAndSetsMetres()
        {
            bool named = Module1.IsmApplicationNameSet;
            try
            {
                // Cleared so InitializeApiUnits does its one-time naming; the original value is
                // restored in finally.
                Module1.IsmApplicationNameSet = false;
                m_api.SetApplicationName("before");
                SetMillimetres();
                // Replaces "before" with dmi(), sets the flag, and leaves lengths in metres, which
                // the 3.5 elevation below depends on.
                Module1.InitializeApiUnits();
                Assert.True(Module1.IsmApplicationNameSet);
                Assert.Equal(Module1.dmi(), ApplicationNameWritten());
                IIsmStory story = AddStory(m_api.CreateModel(), "Level 1", 3.5);
                m_api.SetApplicationName("renamed");
                // With the flag set, a second call leaves the name alone, so "renamed" is written.
                Module1.InitializeApiUnits();
                Assert.Equal("renamed", ApplicationNameWritten());
                SetMillimetres();
                // The story's elevation of 3.5, set in metres, reads back as 3500 mm.
                Assert.Equal(3500.0, story.ReferenceElevation.Value, 9);
            }
            finally
            {
                m_api.SetApplicationName(Module1.dmi());
                Module1.IsmApplicationNameSet = named;
            }
        }

        [Fact]
        public void UserUnitsFollowTheEngineSetting()
        {
            // The api's non-public UserUnits field is read to see what ApplyUserUnits stored.
            FieldInfo userUnits = m_api.GetType().GetField("UserUnits", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                // Office units win when both flags are on; with only metric decimal on the result
                // is MetricDecimal, and with neither it is SI.
                foreach (var setting in new[] { Tuple.Create(true, true, IsmUserUnits.IsmUserUnitsOffice),
                    Tuple.Create(false, true, IsmUserUnits.IsmUserUnitsMetricDecimal), Tuple.Create(false, false, IsmUserUnits.IsmUserUnitsSI) })
                {
                    ConceptEngine.UseOfficeUnits = setting.Item1;
                    ConceptEngine.UseMetricDecimalUnits = setting.Item2;
                    Module1.ApplyUserUnits(m_api);
                    Assert.Equal(setting.Item3, (IsmUserUnits?)userUnits.GetValue(m_api));
                }
            }
            finally
            {
                // Both flags are left off afterwards, whatever they were before.
                ConceptEngine.UseOfficeUnits = ConceptEngine.UseMetricDecimalUnits = false;
            }
        }

        [Fact]
        public void CheckIsmInstalledLooksForTheImplementation()
        {
            // The result follows ISM_ENTRYPOINT_PATH_4_0: true while it is set, false once it is
            // cleared.
            Assert.True(Module1.CheckIsmInstalled());
            try
            {
                Environment.SetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0", null);
                Assert.False(Module1.CheckIsmInstalled());
            }
            finally
            {
                IsmTestHost.Api();
            }
        }

        // Each run starts with no api in its own application domain, where IsmEntryPoint keeps
        // its own.
        static object RunInNewDomain(CrossAppDomainDelegate run)
        {
            // The new domain shares this one's base directory so it loads the same assemblies. Its
            // result comes back through the domain's data slot named "result".
            AppDomain domain = AppDomain.CreateDomain("StartIsm", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                domain.DoCallBack(run);
                return domain.GetData("result");
            }
            finally
            {
                // Unloaded in finally even if the callback throws, taking the domain's static
                // state with it.
                AppDomain.Unload(domain);
            }
        }

        static bool ApiStartedWithin(int milliseconds)
        {
            FieldInfo cachedApi = typeof(IsmEntryPoint).GetField("s_cachedApi", BindingFlags.Static | BindingFlags.NonPublic);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // Polls the non-public static cache every 10 ms until the background start fills it or
            // time runs out, then checks once more.
            while (cachedApi.GetValue(null) == null && watch.ElapsedMilliseconds < milliseconds)
                System.Threading.Thread.Sleep(10);
            return cachedApi.GetValue(null) != null;
        }

        static void StartInBackground()
        {
            Module1.StartIsmInBackground();
            string result = "not started";
            // Waits up to ten seconds for the background start, then writes a repository and
            // checks its Application attribute against dmi().
            if (ApiStartedWithin(10000))
            {
                string path = IsmTestHost.TempPath();
                IsmEntryPoint.GetIsmApi().CreateRepository(path, IsmEntryPoint.GetIsmApi().CreateModel(), "started");
                result = XDocument.Load(path).Root.Attribute("Application").Value == Module1.dmi() ? "named" : "unnamed";
                File.Delete(path);
            }
            AppDomain.CurrentDomain.SetData("result", result);
        }

        static void StartInBackgroundOnceNamed()
        {
            // With the flag already set before the call, the test expects no api to appear within
            // 300 ms.
            Module1.IsmApplicationNameSet = true;
            Module1.StartIsmInBackground();
            AppDomain.CurrentDomain.SetData("result", ApiStartedWithin(300) ? "started" : "not started");
        }

        [Fact]
        public void StartIsmInBackgroundStartsTheApiWithTheApplicationName()
        {
            // Both callbacks are static methods, so CrossAppDomainDelegate can run them in the
            // other domain without a target object to marshal.
            Assert.Equal("named", RunInNewDomain(StartInBackground));
            Assert.Equal("not started", RunInNewDomain(StartInBackgroundOnceNamed));
        }

        #endregion
    }
}
