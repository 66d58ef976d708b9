/*
 * Resolves the support files a drawing database asks for, such as fonts, hatch patterns and
 * external references, by probing a fixed series of folders and returning a full path or an empty
 * string. FindFile fills in a missing extension from the hint, delegates the probing to SearchPath
 * and ValidateFile, and remembers each miss. GetRemoteFile resolves URIs against the drawing's
 * folder and remembers each hit, so SetDwgFilePath has to be called before it. Two static helpers
 * walk the sample points of a curve and the vertices of a 2D polyline.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

using _Geometry = Autodesk.AutoCAD.Geometry;
using _DatabaseServices = Autodesk.AutoCAD.DatabaseServices;
using _GraphicsInterface = Autodesk.AutoCAD.GraphicsInterface;
using _Runtime = Autodesk.AutoCAD.Runtime;

namespace Bentley.Structural.Concept
{
    public class DwgHost : _DatabaseServices.HostApplicationServices
    {
        private string m_dwgFilePath;
        private string m_dwgFileDir;
        /// <summary>
        /// Misses are keyed as "name|hint" and entries are only ever added, so a miss stays a miss
        /// for the lifetime of this instance.
        /// </summary>
        private List<string> m_unresolvedFileNames = new List<string>();
        /// <summary>
        /// Maps the local path or relative URI text passed to GetRemoteFile to the path that
        /// resolved for it.
        /// </summary>
        private Dictionary<string, string> m_remoteFileNameCache = new Dictionary<string, string>();

        public DwgHost()
        {
            // Registers this instance with the runtime as part of construction, so creating the
            // host also initialises the runtime.
            _Runtime.RuntimeSystem.Initialize(this, 1033);
        }

        public override string AlternateFontName
        {
            get
            {
                // Resolves to the Fonts folder under the application directory; whether the file
                // exists is not checked here.
                return Path.Combine(DirectoryNameOfApplication(), "Fonts", "txt.shx");
            }
        }

        /// <summary>
        /// Probes in order: the name as given, then the application directory, the ACAD variable,
        /// each Path entry, SystemRoot\Fonts and the application's Fonts folder. The first existing
        /// file wins, and a miss or an argument or path-length exception yields "".
        /// </summary>
        string SearchPath(string fileName)
        {
            try
            {
                // If the file name contains an absolute path, just strip off the filename, and search on the filename only.
                // This is done because some applications send hard-coded paths when searching for referenced files, despite the requirement of this method.
                if (File.Exists(fileName))
                    return fileName;

                string pathRoot = Path.GetPathRoot(fileName);
                // A rooted name that does not exist, e.g. "C:\old\romans.shx", is searched again
                // as just "romans.shx". The recursion ends because the bare file name has no root.
                if (!String.IsNullOrEmpty(pathRoot))
                    return SearchPath(Path.GetFileName(fileName));

                string foundFile;
                string appDir = DirectoryNameOfApplication();

                if (ValidateFile(out foundFile, appDir, fileName))
                    return foundFile;
            
                if (ValidateFile(out foundFile, Environment.GetEnvironmentVariable("ACAD"), fileName))
                    return foundFile;

                string envPath = Environment.GetEnvironmentVariable("Path");
                // An empty segment, such as one after a trailing ';', combines to the bare file
                // name, so that probe is relative to the current directory.
                var parsedEnvPaths = envPath.Split( new Char [] {';'} );

                // Search the paths in the Windows environment variable
                foreach (string p in parsedEnvPaths)
                    if (ValidateFile(out foundFile, p, fileName))
                        return foundFile;

                // Search the paths in the installation folders
                if (ValidateFile(out foundFile, Environment.GetEnvironmentVariable("SystemRoot"), "Fonts", fileName))
                    return foundFile;
                if (ValidateFile(out foundFile, appDir, "Fonts", fileName))
                    return foundFile;
            }
            catch (ArgumentNullException) { }
            catch (ArgumentException) { }
            catch (PathTooLongException) { }

            return "";
        }

        /// <summary>
        /// Joins two or three parts and reports the combined path only when a file exists there. A
        /// null first or second part, such as an unset environment variable, gives false instead of
        /// an exception.
        /// </summary>
        bool ValidateFile(out string validPath, string path1, string path2, string path3 = null)
        {
            validPath = "";
            if (path1 == null || path2 == null)
                return false;

            try
            {
                string path;
                if (path3 == null)
                    path = Path.Combine(path1, path2);
                else
                    path = Path.Combine(path1, path2, path3);

                if (File.Exists(path))
                {
                    validPath = path;
                    return true;
                }
            }
            catch (ArgumentNullException) { }
            catch (ArgumentException) { }

            return false;
        }
    
        public static string DirectoryNameOfApplication()
        {
            // This is the assembly that contains this class, not necessarily the process's entry
            // executable.
            var appAssemblyPath = FilePathOfAssembly(Assembly.GetExecutingAssembly());
            return Path.GetDirectoryName(appAssemblyPath);
        }

        public static string FilePathOfAssembly(Assembly assembly)
        {
            var codeBase = assembly.EscapedCodeBase;
            // EscapedCodeBase keeps characters such as spaces and '#' escaped, so the URI parses;
            // the path is then decoded back to its real characters (a '+' stays a '+').
            var path = new Uri(codeBase).AbsolutePath;
            // For example, "%20" turns back into a space here.
            var decodedPath = Uri.UnescapeDataString(path);
            // The URI path uses '/' separators, so they are turned into the platform separator.
            return decodedPath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        public override string FindFile(string fileName, _DatabaseServices.Database database, _DatabaseServices.FindFileHint hint)
        {
            bool isShxFontSearch = _DatabaseServices.FindFileHint.CompiledShapeFile == hint;

            // The hint is part of the key, so the same name under different hints is tracked
            // separately.
            string queryName = fileName + "|" + hint.ToString();
            if (m_unresolvedFileNames.Contains(queryName))
                return "";

            // A name without a dot gets an extension from the hint, e.g. "romans" with
            // CompiledShapeFile becomes "romans.shx". Unlisted hints leave it unchanged, and any
            // dot, even in a folder name, skips this step.
            if (false == fileName.Contains("."))
            {
                string ext;
                switch (hint)
                {
                    case _DatabaseServices.FindFileHint.CompiledShapeFile:
                        ext = ".shx";
                        break;
                    case _DatabaseServices.FindFileHint.TrueTypeFontFile:
                        ext = ".ttf";
                        break;
                    case _DatabaseServices.FindFileHint.PatternFile:
                        ext = ".pat";
                        break;
                    case _DatabaseServices.FindFileHint.ArxApplication:
                        ext = ".dbx";
                        break;
                    case _DatabaseServices.FindFileHint.FontMapFile:
                        ext = ".fmp";
                        break;
                    case _DatabaseServices.FindFileHint.XRefDrawing:
                        ext = ".dwg";
                        break;
                    default:
                        ext = "";
                        break;
                }
                fileName += ext;
            }

            // The field is static, so this value is shared by every instance. SetDwgFilePath
            // clears it.
            s_lastShxFontName = isShxFontSearch ? fileName : "";

            var retPath = SearchPath(fileName);
            // Only failures are cached, so a found file is searched for again on each call.
            if (retPath == "")
                m_unresolvedFileNames.Add(queryName);
            return retPath;
        }

        public void SetDwgFilePath(string dwgFilePath)
        {
            m_dwgFilePath = dwgFilePath;
            // The directory set here is combined into the candidate paths in GetRemoteFile.
            m_dwgFileDir = Path.GetDirectoryName(dwgFilePath);

            s_lastShxFontName = "";
        }

        /// <summary>
        /// Candidates for a file URI are its local path, the drawing folder plus its file name, and
        /// the bare file name. For a relative "xref\a.dwg" with folder D:\p they are
        /// D:\p\xref\a.dwg, xref\a.dwg, D:\p\a.dwg and a.dwg. A non-file absolute URI leaves both
        /// names null and returns "".
        /// </summary>
        public override string GetRemoteFile(Uri uri, bool ignoreCache)
        {
            string path = null;
            string tryFilename = null;
            
            //absolute URIs are full URIs without any unresolved parts
            if (uri.IsAbsoluteUri)
            {
                if (uri.IsFile)
                {
                    path = uri.LocalPath;
                }
            }
            else
            {
                tryFilename = uri.ToString();
            }

            //Cache hit with absolute or unqualified filename
            string cacheKey = path != null ? path : tryFilename;

            if (string.IsNullOrEmpty(cacheKey))
                return "";

            List<string> filenameCandidates = new List<string>();
            if (path != null)
            {
                filenameCandidates.Add(path);
                tryFilename = System.IO.Path.GetFileName(path);
            }

            filenameCandidates.Add(Path.Combine(m_dwgFileDir, tryFilename));
            filenameCandidates.Add(tryFilename);

            //Extra candidates if the file name is xrefname\xref.dwg
            var directoryName = System.IO.Path.GetDirectoryName(tryFilename);
            // When the name carries a folder part, the same two probes are repeated with the file
            // name alone.
            if (!string.IsNullOrEmpty(directoryName))
            {
                tryFilename = System.IO.Path.GetFileName(tryFilename);
                filenameCandidates.Add(Path.Combine(m_dwgFileDir, tryFilename));
                filenameCandidates.Add(tryFilename);
            }

            //Do our actual "searching". 
            string resolution = "";
            foreach (string filenameCandidate in filenameCandidates)
            {
                // With ignoreCache the entry is removed on the first pass, so later passes probe
                // the disk and can store a fresh result. Add can't collide because an existing key
                // was either removed or already returned.
                if (m_remoteFileNameCache.ContainsKey(cacheKey))
                {
                    if (ignoreCache)
                    {
                        m_remoteFileNameCache.Remove(cacheKey);
                    }
                    else
                    {
                        resolution = m_remoteFileNameCache[cacheKey];
                        break; //Done.
                    }
                }

                // if it's readable, then it's a valid candidate, so store it in the cache and return it
                if (FileIsReadable(filenameCandidate))  
                {
                    resolution = filenameCandidate;
                    m_remoteFileNameCache.Add(cacheKey, resolution);
                    break;  //Done
                }
            }
            return resolution;
        }
        /// <summary>
        /// Existence alone is not enough: the file must open for reading. The stream is disposed at
        /// once, and any exception means false.
        /// </summary>
        private bool FileIsReadable(string filename)
        {
            FileInfo fi = new System.IO.FileInfo(filename);
            try
            {
                if (fi.Exists)
                {
                    using (fi.OpenRead())
                    {
                        //Reading succeeded.
                        return true;
                    }
                }
            }
            catch
            {
                //Reading failed. Nothing to clean up here, except to report failed.
            }
            return false;
        }

        public static void getSamplePoints(_Geometry.Curve2d curve)
        {
            _Geometry.Interval intervalRange = curve.GetInterval();

            double maxDeviationAllowed = 25.0;

            // Samples across the curve's full parameter interval with a fixed maximum deviation of
            // 25.0.
            _Geometry.PointOnCurve2d[] pts = curve.GetSamplePoints(intervalRange.LowerBound, intervalRange.UpperBound, maxDeviationAllowed);
            foreach (_Geometry.PointOnCurve2d pt in pts)
            {
            }
        }

        public static void getPolyline2dObjIds(_DatabaseServices.Transaction tr, _DatabaseServices.Polyline2d poly)
        {
            foreach (_DatabaseServices.ObjectId id in poly)
            {
                // Each vertex is opened read-only through the caller's transaction, which owns the
                // objects' lifetime.
                _DatabaseServices.Vertex2d vert = (_DatabaseServices.Vertex2d)tr.GetObject(id, _DatabaseServices.OpenMode.ForRead);
            }
        }

        private static string s_lastShxFontName = "";
    }
}
