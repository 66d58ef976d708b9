// Example host of the ISM model filters: points ISM_ENTRYPOINT_PATH_4_0 at the ISM stand-in beside this program
// (unless it is set), builds a small two-story model, writes it to the repository file given on the command line
// (or a temporary one), reads it back through StoriesOnlyFilter and through StandardConceptFilter with the
// initializer given after the path (default: Verification for "Level 1" with support members), and prints what
// each filter kept.
using System;
using System.IO;
using Bentley.Structural.Concept;
using Bentley.Structural.Ism.Api_4_0;

namespace IsmExample
{
    internal static class Program
    {
        /// <summary>
        /// Sets the ISM_ENTRYPOINT_PATH_4_0 variable before the first IsmEntryPoint.GetIsmApi call,
        /// so that call sees it; a value already set is left alone. The repository is then written
        /// once and read twice, each read giving its own model.
        /// </summary>
        private static int Main(string[] args)
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (Environment.GetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0") == null)
                Environment.SetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0", Path.Combine(baseDirectory, "IsmImplementation.dll"));
            string repositoryPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "IsmExample.xml");
            // This string is handed unchanged as the last argument of the StandardConceptFilter
            // read; a second command-line argument replaces all of it.
            string initializer = args.Length > 1 ? args[1] : "Verification name:\"Level 1\" KeepSupportMembers";
            // Both reads name the filter by this assembly path, found beside the program, and by
            // the filter's full type name.
            string filtersPath = Path.Combine(baseDirectory, "IsmFilters.dll");

            IIsmApi api = IsmEntryPoint.GetIsmApi();
            api.SetApplicationName("IsmExample");
            // The model from BuildModel is written to repositoryPath, and both reads below open
            // that same file.
            api.CreateRepository(repositoryPath, BuildModel(api), "Example model");
            Console.WriteLine("Wrote {0}", repositoryPath);

            // StoriesOnlyFilter is given an empty initializer.
            Print("StoriesOnlyFilter", api.ReadRepositoryWithoutUi(repositoryPath, filtersPath, typeof(StoriesOnlyFilter).FullName, ""));
            Print("StandardConceptFilter " + initializer,
                api.ReadRepositoryWithoutUi(repositoryPath, filtersPath, typeof(StandardConceptFilter).FullName, initializer));
            return 0;
        }

        // Two stories, a concrete beam, column, slab and wall on Level 1 and a beam on Level 2, in metres.
        private static IIsmModel BuildModel(IIsmApi api)
        {
            IIsmGeometryApi geometry = api.GeometryApi;
            IIsmModel model = api.CreateModel();
            // The reference elevations 3.0 and 6.0 match the z of Beam 1 and of Beam 2, which are
            // placed on these stories.
            IIsmStory level1 = AddStory(model, "Level 1", 3.0);
            IIsmStory level2 = AddStory(model, "Level 2", 6.0);
            IIsmConcrete concrete = model.AddConcrete(null);
            concrete.Name = "C30";
            // One rectangular section, given the dimensions 0.6 and 0.3, is shared by all three
            // curve members.
            IIsmParametricSection section = model.AddParametricSection(null, IsmParametricShapeKind.Rectangle);
            section.SetSolidRectangleDimensions(0.6, 0.3);

            AddCurveMember(model, "Beam 1", IsmCurveMemberUse.Beam, geometry.NewLineSegment3D(0, 0, 3, 6, 0, 3), level1, concrete, section);
            AddCurveMember(model, "Beam 2", IsmCurveMemberUse.Beam, geometry.NewLineSegment3D(0, 0, 6, 6, 0, 6), level2, concrete, section);
            // The column and the wall get a null story, so they belong to no story.
            AddCurveMember(model, "Column 1", IsmCurveMemberUse.Column, geometry.NewLineSegment3D(0, 0, 0, 0, 0, 3), null, concrete, section);
            // Corners come as separate x, y and z arrays with one entry per corner: (0,0,3),
            // (6,0,3), (6,6,3), (0,6,3), a 6 by 6 square at the height of Level 1.
            AddSurfaceMember(model, "Slab 1", IsmSurfaceMemberUse.Slab, geometry.NewClosedPolyline3D(new double[] { 0, 6, 6, 0 }, new double[] { 0, 0, 6, 6 }, new double[] { 3, 3, 3, 3 }), level1, concrete);
            // Corners (6,0,0), (6,6,0), (6,6,3), (6,0,3) form a vertical face in the plane x = 6,
            // 6 wide and 3 high.
            AddSurfaceMember(model, "Wall 1", IsmSurfaceMemberUse.Wall, geometry.NewClosedPolyline3D(new double[] { 6, 6, 6, 6 }, new double[] { 0, 6, 6, 0 }, new double[] { 0, 0, 3, 3 }), null, concrete);
            return model;
        }

        private static IIsmStory AddStory(IIsmModel model, string name, double elevation)
        {
            IIsmStory story = model.AddStory(null);
            story.Name = name;
            story.ReferenceElevation = elevation;
            return story;
        }

        /// <summary>
        /// Sets each property from its argument. Only the placement point and the orientation are
        /// fixed here, and the orientation is chosen by use.
        /// </summary>
        private static void AddCurveMember(IIsmModel model, string name, IsmCurveMemberUse use, IIsmCurve3D location, IIsmStory story, IIsmConcrete concrete, IIsmSection section)
        {
            IIsmCurveMember member = model.AddCurveMember(null);
            member.Name = name;
            member.Use = use;
            member.Location = location;
            member.Story = story;
            member.Material = concrete;
            member.Section = section;
            member.PlacementPoint = IsmSectionPlacementPoint.MiddleCenter;
            // A beam's section points up; a column's along X.
            member.Orientation = use == IsmCurveMemberUse.Column
                ? IsmEntryPoint.GetIsmApi().GeometryApi.NewPoint3D(1, 0, 0) : IsmEntryPoint.GetIsmApi().GeometryApi.NewPoint3D(0, 0, 1);
        }

        private static void AddSurfaceMember(IIsmModel model, string name, IsmSurfaceMemberUse use, IIsmCurve3D boundary, IIsmStory story, IIsmConcrete concrete)
        {
            IIsmSurfaceMember member = model.AddSurfaceMember(null);
            member.Name = name;
            member.Use = use;
            member.SetPlanarBoundary(boundary);
            member.Story = story;
            member.Material = concrete;
            // Slab and wall both get the same thickness of 0.2 metres.
            member.Thickness = 0.2;
        }

        private static void Print(string filter, IIsmModel model)
        {
            // Each line shows the type as a number and as a name, for example "3 Beam", padded to
            // 12 characters. Then comes the ShortId, padded to 10, and the name, or "<no name>"
            // when it is null.
            Console.WriteLine("{0} kept {1} objects:", filter, model.GetObjects().Count);
            foreach (IIsmObject ismObject in model.GetObjects())
                Console.WriteLine("  {0,-12} {1,-10} {2}", (int)ismObject.IsmType + " " + ismObject.IsmType, ismObject.ShortId, ismObject.Name ?? "<no name>");
        }
    }
}
