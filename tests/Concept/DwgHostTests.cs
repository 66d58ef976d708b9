/*
 * Checks DwgHost's file lookups, its alternate font name, and the runtime registration that
 * ManagedDXFFile.initialize performs. Each test instance gets its own temporary folder, points
 * Path at that folder alone and clears ACAD. Create writes one-character files there or beside the
 * assembly. Dispose deletes the files beside the assembly one by one, removes the temporary folder
 * with everything in it and any emptied Fonts folder, then restores both variables. FindFile hits
 * against the working directory come back relative, so Found expands them before they are compared
 * with the full paths Create returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Bentley.Structural.Concept;
using Xunit;

namespace Tests.Concept
{
    // DwgHost searches the Windows-style variable Path, which this machine does not set, so each
    // test sets it (and ACAD) and puts both back afterwards.
    public class DwgHostTests : IDisposable
    {
        /// <summary>
        /// The assembly's folder without a trailing separator. Files created here lie outside
        /// m_dir, so Create records them for deletion.
        /// </summary>
        static readonly string AppDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "DwgHostTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initialisers run before the constructor body, so these hold the variables as they
        /// were before the constructor overwrites them. Dispose writes them back.
        /// </summary>
        readonly string m_path = Environment.GetEnvironmentVariable("Path");
        readonly string m_acad = Environment.GetEnvironmentVariable("ACAD");
        readonly List<string> m_created = new List<string>();

        public DwgHostTests()
        {
            Directory.CreateDirectory(m_dir);
            // Path holds only this test's new, empty folder, so nothing along it can match except
            // files the test puts there.
            Environment.SetEnvironmentVariable("Path", m_dir);
            Environment.SetEnvironmentVariable("ACAD", null);
        }

        public void Dispose()
        {
            foreach (string file in m_created)
                File.Delete(file);
            // Create makes this folder for the Fonts test. It is removed only when empty, so a
            // Fonts folder holding anything else stays.
            string fonts = Path.Combine(AppDir, "Fonts");
            if (Directory.Exists(fonts) && Directory.GetFileSystemEntries(fonts).Length == 0)
                Directory.Delete(fonts);
            // The delete is recursive and takes every file Create made under m_dir, which is why
            // Create tracks only the files made elsewhere.
            Directory.Delete(m_dir, true);
            Environment.SetEnvironmentVariable("Path", m_path);
            Environment.SetEnvironmentVariable("ACAD", m_acad);
        }

        // SearchPath first tries the name as given, against the working directory, which under the
        // test runner is the assembly's folder; such a hit comes back relative.
        static string Found(string result)
        {
            // Path.GetFullPath throws on an empty string, so a miss, which FindFile reports as
            // empty, passes through unchanged.
            return result == "" ? "" : Path.GetFullPath(result);
        }

        string Unique()
        {
            // The N format gives 32 hex digits without dashes, so names do not repeat across tests
            // or runs.
            return "dwghost" + Guid.NewGuid().ToString("N");
        }

        string Create(params string[] parts)
        {
            string file = Path.Combine(parts);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "x");
            if (!file.StartsWith(m_dir))
                m_created.Add(file);
            return file;
        }

        [Fact]
        public void FindFileAddsTheExtensionOfEachHint()
        {
            var host = new DwgHost();
            var extensions = new Dictionary<FindFileHint, string>
            {
                [FindFileHint.CompiledShapeFile] = ".shx",
                [FindFileHint.TrueTypeFontFile] = ".ttf",
                [FindFileHint.PatternFile] = ".pat",
                [FindFileHint.ArxApplication] = ".dbx",
                [FindFileHint.FontMapFile] = ".fmp",
                [FindFileHint.XRefDrawing] = ".dwg",
                [FindFileHint.Default] = "",
            };
            // Each hint gets its own fresh name, so one hint's file cannot answer another hint's
            // lookup. Default adds no extension, so its file carries the bare name.
            foreach (var hint in extensions)
            {
                string name = Unique();
                string file = Create(AppDir, name + hint.Value);
                Assert.Equal(file, Found(host.FindFile(name, null, hint.Key)));
            }
            // A name that has an extension keeps it.
            string dotted = Create(AppDir, Unique() + ".lin");
            // CompiledShapeFile would add .shx, yet the .lin name is found exactly as given.
            Assert.Equal(dotted, Found(host.FindFile(Path.GetFileName(dotted), null, FindFileHint.CompiledShapeFile)));
        }

        [Fact]
        public void FindFileSearchesAcadPathAndTheFontsFolder()
        {
            var host = new DwgHost();
            string acadDir = Path.Combine(m_dir, "acad");
            string pathDir = Path.Combine(m_dir, "path");
            Environment.SetEnvironmentVariable("ACAD", acadDir);
            // The first Path entry does not exist, so the search must pass over a missing folder
            // to reach pathDir.
            Environment.SetEnvironmentVariable("Path", Path.Combine(m_dir, "none") + ";" + pathDir);

            string name = Unique();
            string inFonts = Create(AppDir, "Fonts", name + ".shx");
            // Found in the Fonts folder and already returned as a full path, so Found is not
            // needed.
            Assert.Equal(inFonts, host.FindFile(name, null, FindFileHint.CompiledShapeFile));
            string alongPath = Create(pathDir, name + ".shx");
            // The Fonts copy from the previous step still exists, yet with the extension written
            // out the copy along Path is the one returned.
            Assert.Equal(alongPath, host.FindFile(name + ".shx", null, FindFileHint.CompiledShapeFile));
            string underAcad = Create(acadDir, name + ".ttf");
            Create(pathDir, name + ".ttf");
            // Both ACAD's folder and pathDir hold this .ttf, and the ACAD copy wins.
            Assert.Equal(underAcad, host.FindFile(name, null, FindFileHint.TrueTypeFontFile));
            // A rooted name that does not exist is looked for by its file name.
            string rooted = Path.Combine(m_dir, "gone", name + ".pat");
            string beside = Create(AppDir, name + ".pat");
            // The gone folder does not exist, so the lookup falls back to the bare file name. It
            // finds the copy beside the assembly, which is a working-directory hit and therefore
            // needs Found.
            Assert.Equal(beside, Found(host.FindFile(rooted, null, FindFileHint.PatternFile)));
            string absolute = Create(m_dir, "abs", name + ".fmp");
            // A rooted name that exists comes back unchanged.
            Assert.Equal(absolute, host.FindFile(absolute, null, FindFileHint.FontMapFile));
        }

        [Fact]
        public void FindFileRemembersAMissPerNameAndHint()
        {
            var host = new DwgHost();
            string name = Unique();
            Assert.Equal("", host.FindFile(name, null, FindFileHint.CompiledShapeFile));
            string file = Create(AppDir, name + ".shx");
            // The first miss is remembered under this name and hint, so the same lookup still
            // returns empty after the file appears. The name with .shx is a different key and
            // finds the file.
            Assert.Equal("", host.FindFile(name, null, FindFileHint.CompiledShapeFile));
            Assert.Equal(file, Found(host.FindFile(name + ".shx", null, FindFileHint.CompiledShapeFile)));
        }

        [Fact]
        public void GetRemoteFileResolvesDrawingFolderFileUriAndBareName()
        {
            var host = new DwgHost();
            // Only this path's folder is used to resolve relative names; the drawing itself is
            // never created.
            host.SetDwgFilePath(Path.Combine(m_dir, "drawing.dwg"));
            string name = Unique();
            string relative = Create(m_dir, name + ".dwg");
            Assert.Equal(relative, host.GetRemoteFile(new Uri(name + ".dwg", UriKind.Relative), false));

            string elsewhere = Create(m_dir, "other", name + ".png");
            Assert.Equal(elsewhere, host.GetRemoteFile(new Uri("file://" + elsewhere), false));

            string xref = Create(m_dir, "xref" + name + ".dwg");
            // The xrefname/ part is dropped. The file sits directly in the drawing's folder and is
            // still found.
            Assert.Equal(xref, host.GetRemoteFile(new Uri("xrefname/xref" + name + ".dwg", UriKind.Relative), false));

            // An http URI gives an empty result, and so does a relative name with no matching file
            // in the drawing's folder.
            Assert.Equal("", host.GetRemoteFile(new Uri("http://localhost/" + name + ".dwg"), false));
            Assert.Equal("", host.GetRemoteFile(new Uri("missing" + name + ".dwg", UriKind.Relative), false));
        }

        [Fact]
        public void GetRemoteFileKeepsItsCacheUnlessIgnored()
        {
            var host = new DwgHost();
            string name = Unique() + ".dwg";
            host.SetDwgFilePath(Path.Combine(m_dir, "a", "drawing.dwg"));
            string first = Create(m_dir, "a", name);
            Assert.Equal(first, host.GetRemoteFile(new Uri(name, UriKind.Relative), false));

            host.SetDwgFilePath(Path.Combine(m_dir, "b", "drawing.dwg"));
            string second = Create(m_dir, "b", name);
            File.Delete(first);
            // The cached answer for this relative URI comes back even though the drawing folder
            // changed and that file was deleted.
            Assert.Equal(first, host.GetRemoteFile(new Uri(name, UriKind.Relative), false));
            // Ignoring the cache resolves against folder b. The new answer then replaces the
            // cached one, as the following call with the cache in use shows.
            Assert.Equal(second, host.GetRemoteFile(new Uri(name, UriKind.Relative), true));
            Assert.Equal(second, host.GetRemoteFile(new Uri(name, UriKind.Relative), false));
        }

        [Fact]
        public void AlternateFontIsTxtShxInTheFontsFolderBesideTheAssembly()
        {
            Assert.Equal(Path.Combine(AppDir, "Fonts", "txt.shx"), new DwgHost().AlternateFontName);
        }

        [Fact]
        public void InitializeRegistersANewHostWithTheRuntime()
        {
            ManagedDXFFile.initialize();
            var first = HostApplicationServices.Current;
            Assert.IsType<DwgHost>(first);
            // initialize sets the runtime's locale id as well as registering the host.
            Assert.Equal(1033, RuntimeSystem.LocaleId);
            ManagedDXFFile.initialize();
            Assert.IsType<DwgHost>(HostApplicationServices.Current);
            // A second initialize registers a fresh DwgHost instead of keeping the first one.
            Assert.NotSame(first, HostApplicationServices.Current);
            ManagedDXFFile.terminate();
        }
    }
}
