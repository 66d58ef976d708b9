/*
 * Tests the ISM API entry point, the two kinds of model filter and the list of property names,
 * using xUnit. EntryPointProbe runs in a separate application domain built by InFreshDomain, so
 * the entry point's static state starts empty there. The probe is a MarshalByRefObject, so its
 * methods run in that domain and return one string joined with '|' for the test to split. The
 * filter tests pass a model through IsmTestHost.RoundTrip, naming a filter type in this assembly
 * and giving it an initializer string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Bentley.Structural.Ism.Api_4_0;
using Xunit;

namespace Tests.Ism
{
    /// <summary>
    /// Runs IsmEntryPoint in a fresh application domain, where nothing has obtained the api yet.
    /// </summary>
    public class EntryPointProbe : MarshalByRefObject
    {
        /// <summary>
        /// Returns "error|installed|same", where error is the message from the first load, which
        /// uses the missing path, and same shows whether two later GetIsmApi calls return one
        /// instance.
        /// </summary>
        public string MissingFileThenRight(string missingPath, string stubPath)
        {
            Environment.SetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0", missingPath);
            string error = null;
            try { IsmEntryPoint.GetIsmApi(); }
            catch (Exception e) { error = e.Message; }
            // The variable is changed after the failed attempt, and the test expects the later
            // calls to load the stub anyway.
            Environment.SetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0", stubPath);
            IsmEntryPoint.CheckIsmInstallation();
            IIsmApi api = IsmEntryPoint.GetIsmApi();
            return error + "|" + IsmEntryPoint.IsIsmInstalled() + "|" + (api != null && api == IsmEntryPoint.GetIsmApi());
        }

        public string BackgroundStartup(string stubPath, string repositoryPath)
        {
            Environment.SetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0", stubPath);
            IsmEntryPoint.BackgroundStartup("IsmTests");
            // Polls the private static s_cachedApi up to 200 times at 50 ms, about ten seconds in
            // all, while background startup fills it; it goes on even if the field is still null.
            FieldInfo cached = typeof(IsmEntryPoint).GetField("s_cachedApi", BindingFlags.NonPublic | BindingFlags.Static);
            for (int i = 0; i < 200 && cached.GetValue(null) == null; i++)
                Thread.Sleep(50);
            IIsmApi api = IsmEntryPoint.GetIsmApi();
            api.CreateRepository(repositoryPath, api.CreateModel(), "startup");
            // Reads the private m_propertyInfos field and reports only whether it has been set.
            object caches = api.GetType().GetField("m_propertyInfos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(api);
            return (string)XDocument.Load(repositoryPath).Root.Attribute("Application") + "|" + (caches != null);
        }
    }

    /// <summary>
    /// Keeps the stories with their names only.
    /// </summary>
    public class StoryNamesFilter : IsmModelFilterByMap
    {
        public StoryNamesFilter()
        {
            AddKeeperObjectType(IsmObjectType.Story);
            AddKeeperProperty(IsmObjectType.Story, IsmPropName.Name);
        }
    }

    /// <summary>
    /// Keeps the substructures named by "name=..." and "id=..." tokens of the initializer.
    /// </summary>
    public class SubStructuresFilter : IsmModelFilterBySubStructures
    {
        public override void Initialize(string initializer)
        {
            // Tokens are split on single spaces and any token without either prefix is ignored, so
            // "name=A id=7" keeps A by name and 7 by id; 5 and 3 are the lengths of the prefixes.
            foreach (var token in initializer.Split(' '))
            {
                if (token.StartsWith("name="))
                    AddSubStructureToKeepByName(token.Substring(5));
                else if (token.StartsWith("id="))
                    AddSubStructureToKeepById(token.Substring(3));
            }
        }
    }

    public class IsmApiTests
    {
        /// <summary>
        /// RoundTrip receives this path so it can load the filter classes above by their type
        /// names.
        /// </summary>
        static string TestsDll { get { return typeof(IsmApiTests).Assembly.Location; } }

        static T InFreshDomain<T>(Func<EntryPointProbe, T> run)
        {
            IsmTestHost.Api(); // this domain keeps its api whatever the fresh domain sets
            // The new domain gets the same base directory so it can resolve this test assembly and
            // the ISM assemblies.
            var domain = AppDomain.CreateDomain("ism-entry", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                return run((EntryPointProbe)domain.CreateInstanceAndUnwrap(typeof(EntryPointProbe).Assembly.FullName, typeof(EntryPointProbe).FullName));
            }
            finally
            {
                // Unloading discards the fresh domain's static state, but environment variables
                // belong to the whole process, so the probe's last setting is replaced here.
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0", IsmTestHost.StubPath);
            }
        }

        [Fact]
        public void EntryPointLoadsTheImplementationNamedByTheVariable()
        {
            string missing = Path.Combine(Path.GetTempPath(), "no-such-ism.dll");
            var result = InFreshDomain(p => p.MissingFileThenRight(missing, IsmTestHost.StubPath)).Split('|');
            Assert.Equal("Could not load file \"" + missing + "\"", result[0]);
            // Both the installed flag and the same-instance check must read "True".
            Assert.Equal(new[] { "True", "True" }, result.Skip(1));

            string repository = IsmTestHost.TempPath();
            try
            {
                // The repository's Application attribute must equal the name given to
                // BackgroundStartup, and the property cache must be set.
                Assert.Equal("IsmTests|True", InFreshDomain(p => p.BackgroundStartup(IsmTestHost.StubPath, repository)));
            }
            finally
            {
                File.Delete(repository);
            }
        }

        [Fact]
        public void FilterByMapKeepsStoriesWithTheirNames()
        {
            var model = IsmTestHost.RoundTrip(IsmTestHost.SmallModel(), TestsDll, typeof(StoryNamesFilter).FullName, "");

            Assert.Equal(new[] { "Level 1", "Level 2" }, IsmTestHost.Names(model.GetObjects()));
            foreach (var story in model.GetStories())
                Assert.Equal(new[] { IsmPropName.Name }, story.DefinedProperties().Where(p => story.GetPropertyInfo(p).IsClearable));

            var filter = new StoryNamesFilter();
            // Adding the same object type twice throws, and so does adding a property for a type
            // that was never kept.
            Assert.Throws<ArgumentOutOfRangeException>(() => filter.AddKeeperObjectType(IsmObjectType.Story));
            Assert.Throws<ArgumentOutOfRangeException>(() => filter.AddKeeperProperty(IsmObjectType.CurveMember, IsmPropName.Name));
        }

        [Fact]
        public void FilterBySubStructuresKeepsTheirObjects()
        {
            var model = IsmTestHost.SmallModel();
            var kept = new List<string>();
            string keptById = null;
            foreach (var name in new[] { "A", "B", "C" })
            {
                var subStructure = model.AddSubStructure(null);
                subStructure.Name = name;
                model.ActiveSubStructure = subStructure;
                var story = model.AddStory(null);
                story.Name = "Story " + name;
                // B is dropped, A is kept by name and C by its id.
                if (name != "B")
                    kept.AddRange(new[] { name, story.Name });
                if (name == "C")
                    keptById = subStructure.Id;
            }
            // A rebar depends on its member, so it goes with the member's substructure.
            model.ActiveSubStructure = model.GetSubStructures().Single(s => s.Name == "A");
            var column = model.AddCurveMember(null);
            column.Name = "C2";
            // The rebar is added with no active substructure, so it is kept only through its
            // column in A.
            model.ActiveSubStructure = null;
            column.AddStraightPerpendicularRebar(null).Name = "R1";
            kept.AddRange(new[] { "C2", "R1" });

            var filtered = IsmTestHost.RoundTrip(model, TestsDll, typeof(SubStructuresFilter).FullName, "name=A id=" + keptById);

            // kept is sorted first because Assert.Equal compares the two sequences in order.
            Assert.Equal(kept.OrderBy(n => n), IsmTestHost.Names(filtered.GetObjects()));
        }

        [Fact]
        public void PropertyNamesAreTheConstants()
        {
            var names = IsmPropName.GetAllPropertyNames();
            // Only const fields count, so the method name checked below must not appear among the
            // names.
            var constants = typeof(IsmPropName).GetFields().Where(f => f.IsLiteral).Select(f => (string)f.GetValue(null));
            Assert.Equal(constants.OrderBy(n => n), names.OrderBy(n => n));
            Assert.Contains("ReferenceElevation", names);
            Assert.DoesNotContain("GetAllPropertyNames", names);
        }
    }
}
