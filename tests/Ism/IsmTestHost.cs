/*
 * Supplies the tests with their ISM api, temporary repository paths, sorted name lists, point and
 * rectangle geometry, and the small model the filter tests use. Each api request sets the
 * entry-point environment variable and asks IsmEntryPoint for the api under one lock, so helpers
 * can be called from any test without preparation. RoundTrip writes a model to a uniquely named
 * temporary file, reads it back through a filter and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Structural.Ism.Api_4_0;

namespace Tests.Ism
{
    /// <summary>
    /// Plays the host of the ISM api: points ISM_ENTRYPOINT_PATH_4_0 at the ISM stand-in beside the tests and
    /// reads repositories through model filters.
    /// </summary>
    public static class IsmTestHost
    {
        public static readonly string StubPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IsmImplementation.dll");
        public static readonly string FiltersPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IsmFilters.dll");
        /// <summary>
        /// Guards the pair of steps, setting the variable and getting the api, so parallel tests do
        /// not interleave them.
        /// </summary>
        static readonly object s_lock = new object();

        public static IIsmApi Api()
        {
            lock (s_lock)
            {
                Environment.SetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0", StubPath);
                return IsmEntryPoint.GetIsmApi();
            }
        }

        public static string TempPath()
        {
            // The GUID in "N" form, 32 hex digits without hyphens, keeps parallel round trips from
            // sharing a file.
            return Path.Combine(Path.GetTempPath(), "ism-" + Guid.NewGuid().ToString("N") + ".xml");
        }

        /// <summary>
        /// Writes the model to a repository and reads it back through the filter class.
        /// </summary>
        public static IIsmModel RoundTrip(IIsmModel model, string filterDllPath, string filterClassName, string initializer)
        {
            string path = TempPath();
            try
            {
                Api().CreateRepository(path, model, "test");
                return Api().ReadRepositoryWithoutUi(path, filterDllPath, filterClassName, initializer);
            }
            finally
            {
                // Runs after the read returns or fails, so no repository file is left behind
                // either way.
                File.Delete(path);
            }
        }

        public static IList<string> Names<T>(IEnumerable<T> objects) where T : IIsmObject
        {
            // Sorting makes assertions independent of the order the model returns objects in; null
            // names sort before all others.
            return objects.Select(o => o.Name).OrderBy(n => n).ToList();
        }

        public static IIsmPolyline3D Rectangle(double x0, double y0, double x1, double y1, double z)
        {
            // For x0 < x1 and y0 < y1 the corners run anticlockwise seen from above, all at
            // elevation z, which gives the slab in SmallModel its upward normal.
            return Api().GeometryApi.NewClosedPolyline3D(new[] { Point(x0, y0, z), Point(x1, y0, z), Point(x1, y1, z), Point(x0, y1, z) });
        }

        public static IIsmPoint3D Point(double x, double y, double z) { return Api().GeometryApi.NewPoint3D(x, y, z); }

        /// <summary>
        /// A small model: stories Level 1 (3 m) and Level 2 (6 m), a concrete beam and column on Level 1 and a slab.
        /// </summary>
        public static IIsmModel SmallModel()
        {
            // The beam lies on Level 1 at elevation 3 and spans 6 along X. The column has no
            // story, material or section. The slab is a 6 by 6 square at elevation 3, 0.2 thick.
            var api = Api();
            var model = api.CreateModel();
            var level1 = model.AddStory(null);
            level1.Name = "Level 1";
            level1.ReferenceElevation = 3.0;
            var level2 = model.AddStory(null);
            level2.Name = "Level 2";
            level2.ReferenceElevation = 6.0;
            var concrete = model.AddConcrete(null);
            concrete.Name = "C30";
            var beam = model.AddCurveMember(null);
            beam.Name = "B1";
            beam.Use = IsmCurveMemberUse.Beam;
            beam.Location = api.GeometryApi.NewLineSegment3D(0, 0, 3, 6, 0, 3);
            beam.Story = level1;
            beam.Material = concrete;
            var column = model.AddCurveMember(null);
            column.Name = "C1";
            column.Use = IsmCurveMemberUse.Column;
            column.Location = api.GeometryApi.NewLineSegment3D(0, 0, 0, 0, 0, 3);
            var slab = model.AddSurfaceMember(null);
            slab.Name = "S1";
            slab.Use = IsmSurfaceMemberUse.Slab;
            slab.SetPlanarBoundary(Rectangle(0, 0, 6, 6, 3));
            slab.Thickness = 0.2;
            slab.Material = concrete;
            return model;
        }
    }
}
