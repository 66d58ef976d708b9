// Example that plays the engine's part for the concept module (Module1, reached through the module's
// InternalsVisibleTo): points ISM_ENTRYPOINT_PATH_4_0 at the ISM stand-in beside this program (unless
// it is set), writes the verification repository 1020.15.1.5 for the story given on the command line
// to the repository file given after it (or a temporary one), reads that story back through
// StandardConceptFilter, normalises the model read and describes each object; then imports a few
// drawing entities as the engine's DXF reader hands them over and resolves the font named third
// (default txt) through DwgHost.
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Bentley.Structural.Concept;
using Bentley.Structural.Ism.Api_4_0;

namespace ConceptExample
{
    internal static unsafe class Program
    {
        private static int Main(string[] args)
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (Environment.GetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0") == null)
                Environment.SetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0", Path.Combine(baseDirectory, "IsmImplementation.dll"));
            string storyName = args.Length > 0 ? args[0] : "Level 1";
            string repositoryPath = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "ConceptExample.xml");
            string fontName = args.Length > 2 ? args[2] : "txt";

            // The engine's start: the ISM session, its units and the user's units.
            Module1.StartIsmInBackground();
            Module1.InitializeApiUnits();
            Module1.ApplyUserUnits(IsmApi.GetApi());

            WriteVerificationRepository(repositoryPath, storyName);
            Console.WriteLine("Wrote verification repository 1020.15.1.5 for story \"{0}\" to {1}", storyName, repositoryPath);
            ReadStory(repositoryPath, storyName);
            ImportDrawingEntities();
            ResolveFont(fontName);
            return 0;
        }

        // The engine hands Module1 its texts as NativeBuffers over zero-terminated characters.
        private static void WriteVerificationRepository(string repositoryPath, string storyName)
        {
            fixed (char* pathChars = repositoryPath)
            fixed (char* storyChars = storyName)
            {
                NativeBuffer pathBuffer = new NativeBuffer();
                pathBuffer.Text.Chars = pathChars;
                NativeBuffer storyBuffer = new NativeBuffer();
                storyBuffer.Text.Chars = storyChars;
                Module1.RunTest1020_15_1_5(&pathBuffer, &storyBuffer);
            }
        }

        private static void ReadStory(string repositoryPath, string storyName)
        {
            string filterDllPath = null, filterClassName = null, filterInitializer = null;
            Module1.BuildModeFilterArguments(StandardConceptFilter.FilterMode.FilterByLevel, storyName, null, null, null,
                StandardConceptFilter.FilterSupportMembers.IncludeSupportMembers, StandardConceptFilter.FilterBalanceLoadCase.IncludeOnlyBalanceLoadCases,
                ref filterDllPath, ref filterClassName, ref filterInitializer);
            IIsmModel model = Module1.ReadModelByStoryAndSubStructure(repositoryPath, storyName, null);
            Module1.ApplyMaterialDefaults(model);
            Module1.ApplyPlacementDefaults(model);
            Console.WriteLine("Read through {0} ({1}), normalised: {2} objects", filterClassName, filterInitializer, model.GetObjects().Count);
            foreach (IIsmObject ismObject in model.GetObjects())
                Console.WriteLine("  " + Module1.DescribeObject(ismObject));
        }

        private static void ImportDrawingEntities()
        {
            var entities = new List<EngineObject>();
            NativeDxfEntityCollection dxfEntities;
            EngineObject.Store(&dxfEntities, entities);
            try
            {
                MText title = new MText { Contents = "Level 1 slab", Location = new Point3d(1000, 5500, 0), TextHeight = 250 };
                AttributeReference tag = new AttributeReference { TextString = "C1", Position = new Point3d(0, 0, 0), Height = 200, Rotation = Math.PI / 2 };
                Console.WriteLine("Drawing import:");
                Console.WriteLine("  MText: {0}", Module1.ImportMTextEntity(title, &dxfEntities));
                Console.WriteLine("  attribute: {0}", Module1.ImportDBTextEntity(tag, &dxfEntities));
                Console.WriteLine("  plain text: {0}", Module1.ImportDBTextEntity(new DBText { TextString = "note" }, &dxfEntities));
                foreach (EngineObject text in entities)
                    Console.WriteLine("    text \"{0}\" at ({1}, {2}) height {3} rotation {4:0.####} {5}", text.Properties["Text"], text.Properties["X"],
                        text.Properties["Y"], text.Properties["Height"], text.Properties["Rotation"], text.Properties["Attachment"]);
            }
            finally
            {
                EngineObject.Free(&dxfEntities);
            }

            Point2d[] corners = { new Point2d(0, 0), new Point2d(20000, 0), new Point2d(20000, 5000), new Point2d(0, 5000) };
            var outline = new CompositeCurve2d(new Curve2d[]
            {
                new LineSegment2d(corners[0], corners[1]), new LineSegment2d(corners[1], corners[2]),
                new CompositeCurve2d(new Curve2d[] { new LineSegment2d(corners[2], corners[3]), new LineSegment2d(corners[3], corners[0]) }),
            });
            var points = new List<Point2d>();
            Console.WriteLine("  composite curve: {0}, points {1}", Module1.CollectCompositeCurvePoints(outline, points),
                string.Join(" ", points.ConvertAll(p => "(" + p.X + ", " + p.Y + ")")));
        }

        private static void ResolveFont(string fontName)
        {
            // DwgHost searches the Windows variable Path, which the engine's process always has.
            if (Environment.GetEnvironmentVariable("Path") == null)
                Environment.SetEnvironmentVariable("Path", (Environment.GetEnvironmentVariable("PATH") ?? "").Replace(Path.PathSeparator, ';'));
            DwgHost host = new DwgHost();
            string found = host.FindFile(fontName, null, FindFileHint.CompiledShapeFile);
            Console.WriteLine("Font {0}: {1}", fontName, found == "" ? "not found, alternate font " + host.AlternateFontName : found);
        }
    }
}
