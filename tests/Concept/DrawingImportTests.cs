/*
 * Checks the drawing-import module on fixed inputs. Text entities are imported into a GC-handle
 * slot that holds an engine list, and the test reads back each property. Curves are turned into
 * point lists. Line weights, OCS transforms, alignments, host setup, license mapping, handle slots
 * and exception reports are each checked against known results. Some facts change process-wide
 * settings: test mode, the engine's ByLayer and ByBlock widths, and the current host. Those facts
 * restore the settings in finally blocks or with paired terminate calls.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Bentley.Structural.Concept;
using Bentley.Structural.SelectClient;
using Xunit;
using Status = DXFReader.ImportStatus;

namespace Tests.Concept
{
    // The engine's side of the drawing import: text entities go into a NativeDxfEntityCollection
    // slot (a GC handle to the engine's List<EngineObject>), curves into a list of points; and the
    // small services around it (line weights, OCS, attachment points, the GC-handle slots, ...).
    public unsafe class DrawingImportTests
    {
        // Imports through a fresh entity collection slot and returns what the module added to it.
        static List<EngineObject> Import(Func<IntPtr, Status> import, Status expected)
        {
            // The long on the stack is the slot itself, and its address is what the module
            // receives as the collection pointer. Store puts a handle to texts into it, so
            // entities the module adds end up in the list this method returns.
            long slot = 0;
            var texts = new List<EngineObject>();
            EngineObject.Store(&slot, texts);
            try
            {
                // The status is checked inside try, so Free still releases the handle when the
                // import throws or the assertion fails.
                Assert.Equal(expected, import(new IntPtr(&slot)));
            }
            finally
            {
                EngineObject.Free(&slot);
            }
            // Only the slot's handle was freed, and the local reference keeps the list alive for
            // the caller to inspect.
            return texts;
        }

        static List<EngineObject> ImportMText(Entity entity, Status expected)
        {
            // The entity is typed as Entity so that non-MText objects can be passed in to check
            // that they are rejected.
            return Import(slot => Module1.ImportMTextEntity(entity, (NativeDxfEntityCollection*)slot), expected);
        }

        static List<EngineObject> ImportDBText(DBText text, Status expected)
        {
            return Import(slot => Module1.ImportDBTextEntity(text, (NativeDxfEntityCollection*)slot), expected);
        }

        /// <summary>
        /// The fixed values are location (10,20), height 2.5, rotation 0.5 and MiddleCenter. The
        /// MText assertions and the scaling fact compare against them.
        /// </summary>
        static MText NewMText(string contents)
        {
            return new MText
            {
                Contents = contents, Location = new Point3d(10, 20, 0), TextHeight = 2.5, Rotation = 0.5,
                Attachment = AttachmentPoint.MiddleCenter,
            };
        }

        /// <summary>
        /// Numbers are compared to 9 decimal places, so scaled results such as 10 × 2.0 match even
        /// with floating-point rounding.
        /// </summary>
        static void AssertText(EngineObject text, string contents, double x, double y, double height, double rotation, AttachmentPoint attachment)
        {
            Assert.Equal(contents, text.Properties["Text"]);
            Assert.Equal(x, (double)text.Properties["X"], 9);
            Assert.Equal(y, (double)text.Properties["Y"], 9);
            Assert.Equal(height, (double)text.Properties["Height"], 9);
            Assert.Equal(rotation, (double)text.Properties["Rotation"], 9);
            Assert.Equal(attachment, text.Properties["Attachment"]);
        }

        [Fact]
        public void ImportMTextEntityConvertsOnlyMText()
        {
            var texts = ImportMText(NewMText("Beam B1"), Status.Drawn);
            AssertText(Assert.Single(texts), "Beam B1", 10, 20, 2.5, 0.5, AttachmentPoint.MiddleCenter);

            // A DBText handed to the MText importer returns Unsupported and adds nothing to the
            // collection.
            Assert.Empty(ImportMText(new DBText { TextString = "plain" }, Status.Unsupported));
        }

        [Fact]
        public void ImportDBTextEntityConvertsVisibleAttributesOnly()
        {
            // A plain DBText is not an attribute, so it is Unsupported here as well. Only an
            // AttributeReference gets converted.
            Assert.Empty(ImportDBText(new DBText { TextString = "plain" }, Status.Unsupported));
            // Hidden wins over multiline.
            Assert.Empty(ImportDBText(new AttributeReference { Invisible = true, MTextAttribute = NewMText("hidden") }, Status.Invisible));

            // When an attribute carries an MText form, that form's contents, location, height,
            // rotation and attachment are used instead of TextString. So "multi\\Pline" comes back
            // unchanged at (10,20), MiddleCenter.
            var multiline = new AttributeReference { TextString = "single form", MTextAttribute = NewMText("multi\\Pline") };
            AssertText(Assert.Single(ImportDBText(multiline, Status.Drawn)), "multi\\Pline", 10, 20, 2.5, 0.5, AttachmentPoint.MiddleCenter);

            // A single-line attribute takes X and Y from Position and drops its Z of 5. Height and
            // rotation come from the attribute itself, and the attachment defaults to BottomLeft.
            var single = new AttributeReference { TextString = "C1", Position = new Point3d(3, 4, 5), Height = 1.5, Rotation = 1.0 };
            AssertText(Assert.Single(ImportDBText(single, Status.Drawn)), "C1", 3, 4, 1.5, 1.0, AttachmentPoint.BottomLeft);
        }

        [Fact]
        public void UnitConversionFactorScalesImportedTextWhileTestModeIsOn()
        {
            // The long's address serves as the test-mode handle, and SetUnitConversionFactor
            // returns the same pointer it was given.
            long testMode = 0;
            var mode = (SetDxfReaderTestMode*)&testMode;
            try
            {
                Assert.True(Module1.SetUnitConversionFactor(mode, 2.0) == mode);
                Assert.True(Module1.TestModeOn);
                // With a factor of 2.0, location (10,20) becomes (20,40) and height 2.5 becomes
                // 5.0, while rotation 0.5 is not scaled.
                AssertText(Assert.Single(ImportMText(NewMText("x"), Status.Drawn)), "x", 20, 40, 5.0, 0.5, AttachmentPoint.MiddleCenter);

                // An undefined factor keeps test mode on but stops the scaling.
                Module1.SetUnitConversionFactor(mode, double.NaN);
                Assert.True(Module1.TestModeOn);
                AssertText(Assert.Single(ImportMText(NewMText("x"), Status.Drawn)), "x", 10, 20, 2.5, 0.5, AttachmentPoint.MiddleCenter);

                // A factor of 3.0 is set and test mode is then turned off. The attribute at (1,1)
                // with height 1 comes back unscaled, which shows the factor only applies while
                // test mode is on. Rotation reads 0 because it was never set.
                Module1.SetUnitConversionFactor(mode, 3.0);
                Module1.DisableTestMode(mode);
                Assert.False(Module1.TestModeOn);
                var single = new AttributeReference { TextString = "y", Position = new Point3d(1, 1, 0), Height = 1 };
                AssertText(Assert.Single(ImportDBText(single, Status.Drawn)), "y", 1, 1, 1, 0, AttachmentPoint.BottomLeft);
            }
            finally
            {
                // Test mode is module-wide, so it is switched off again here in case an assertion
                // failed first. On the normal path this second call must not throw.
                Module1.DisableTestMode(mode);
            }
        }

        static LineSegment2d Segment(double x1, double y1, double x2, double y2)
        {
            return new LineSegment2d(new Point2d(x1, y1), new Point2d(x2, y2));
        }

        static string Text(List<Point2d> points)
        {
            // Joining the points with spaces lets a whole list be compared as one string.
            return string.Join(" ", points);
        }

        [Fact]
        public void CompositeCurveGivesTheStartPointOfEachSegmentDownNestedComposites()
        {
            var nested = new CompositeCurve2d(new Curve2d[] { Segment(4, 0, 4, 3), Segment(4, 3, 0, 3) });
            // The boundary has two segments, a nested composite, an unbounded Line2d, a Ray2d and
            // a closing segment. The expected five points are (0,0), (2,0), then (4,0) and (4,3)
            // from inside the nested composite, then (0,3). The line and ray add nothing and the
            // status is still Drawn.
            var boundary = new CompositeCurve2d(new Curve2d[]
            {
                Segment(0, 0, 2, 0), Segment(2, 0, 4, 0), nested,
                new Line2d(new Point2d(9, 9), new Point2d(8, 8)), new Ray2d(new Point2d(7, 7), new Point2d(6, 6)),
                Segment(0, 3, 0, 0),
            });
            var points = new List<Point2d>();
            Assert.Equal(Status.Drawn, Module1.CollectCompositeCurvePoints(boundary, points));
            Assert.Equal("(0,0) (2,0) (4,0) (4,3) (0,3)", Text(points));

            // An empty composite returns Drawn and adds nothing. A bare segment is Unsupported for
            // the composite collector. The count stays at 5, which proves that neither call
            // appended a point.
            Assert.Equal(Status.Drawn, Module1.CollectCompositeCurvePoints(new CompositeCurve2d(new Curve2d[0]), points));
            Assert.Equal(Status.Unsupported, Module1.CollectCompositeCurvePoints(Segment(1, 1, 2, 2), points));
            Assert.Equal(5, points.Count);
        }

        [Fact]
        public void CurveStartPointIsTakenFromBoundedSegmentsOnly()
        {
            var points = new List<Point2d>();
            // Only the bounded segment adds its start point (1,2). Line2d and Ray2d each return
            // their own status without adding a point, and a composite is Unsupported here because
            // the composite collector handles it.
            Assert.Equal(Status.Drawn, Module1.CollectCurveStartPoint(Segment(1, 2, 3, 4), points));
            Assert.Equal(Status.VanishedNonPlanar, Module1.CollectCurveStartPoint(new Line2d(new Point2d(0, 0), new Point2d(1, 0)), points));
            Assert.Equal(Status.InvisibleOpening, Module1.CollectCurveStartPoint(new Ray2d(new Point2d(0, 0), new Point2d(1, 0)), points));
            Assert.Equal(Status.Unsupported, Module1.CollectCurveStartPoint(new CompositeCurve2d(new Curve2d[] { Segment(5, 5, 6, 6) }), points));
            Assert.Equal("(1,2)", Text(points));
        }

        [Fact]
        public void LineWeightBecomesAWidthFromOneToTen()
        {
            // The ByLayer and ByBlock widths are static engine settings. They are saved, set to
            // 3.5 and 2.5 to show that the conversion reads them, and restored in finally.
            double byLayer = ConceptEngine.ByLayerLineWidth, byBlock = ConceptEngine.ByBlockLineWidth;
            ConceptEngine.ByLayerLineWidth = 3.5;
            ConceptEngine.ByBlockLineWidth = 2.5;
            try
            {
                Assert.Equal(3.5, Module1.ConvertLineWeightToWidth(LineWeight.ByLayer));
                Assert.Equal(2.5, Module1.ConvertLineWeightToWidth(LineWeight.ByBlock));
            }
            finally
            {
                ConceptEngine.ByLayerLineWidth = byLayer;
                ConceptEngine.ByBlockLineWidth = byBlock;
            }
            // The pairs follow weight divided by 25, clamped to the range 1 to 10. For example,
            // 211/25 = 8.44, 300/25 = 12 is capped to 10, and 13/25 = 0.52 is raised to 1. The
            // default weight and 0 also give 1.
            var widths = new Dictionary<int, double>
            {
                [(int)LineWeight.ByLineWeightDefault] = 1.0, [0] = 1.0, [13] = 1.0, [25] = 1.0, [50] = 2.0,
                [100] = 4.0, [211] = 8.44, [250] = 10.0, [300] = 10.0,
            };
            foreach (var weight in widths)
                Assert.Equal(weight.Value, Module1.ConvertLineWeightToWidth((LineWeight)weight.Key), 9);
        }

        static Point3d OcsToWorld(Vector3d normal, double elevation, Point3d ocsPoint)
        {
            // The matrix is built from the normal and the elevation and then applied to the point.
            // Rounding to 9 places lets exact Point3d equality hold.
            Matrix3d matrix = Module1.CreateOcsToWorldMatrix(&normal, elevation);
            Point3d world = Module1.TransformOcsPoint(&matrix, &ocsPoint);
            return new Point3d(Math.Round(world.X, 9), Math.Round(world.Y, 9), Math.Round(world.Z, 9));
        }

        [Fact]
        public void OcsPointsTransformToWorld()
        {
            // With a +Z normal the plane is the world XY plane and the elevation becomes world Z,
            // so (1,2,0) maps to (1,2,5). For normal (2,0,0), the point (1,2,3) becomes 1×Y + 2×Z
            // + 3×X = (3,1,2). That result matches a unit normal along X, so the length of the
            // normal does not affect the output.
            Assert.Equal(new Point3d(1, 2, 5), OcsToWorld(new Vector3d(0, 0, 1), 5, new Point3d(1, 2, 0)));
            // Normal along world X: the plane's X axis is world Z x normal = world Y, its Y axis world Z.
            Assert.Equal(new Point3d(3, 1, 2), OcsToWorld(new Vector3d(2, 0, 0), 0, new Point3d(1, 2, 3)));
            // The elevation runs along the normal.
            Assert.Equal(new Point3d(4, 1, 2), OcsToWorld(new Vector3d(2, 0, 0), 4, new Point3d(1, 2, 0)));
            // Normal along -Z, near the world Z axis: X axis = world Y x normal = -X.
            Assert.Equal(new Point3d(-1, 2, -3), OcsToWorld(new Vector3d(0, 0, -1), 0, new Point3d(1, 2, 3)));
        }

        [Fact]
        public void AlignmentsMapToAttachmentPoints()
        {
            // h indexes the columns and v the rows, so expected[row, col] holds the attachment for
            // each horizontal and vertical pair.
            var h = new[] { AGraphics.HorizontalTextControl.HorLeft, AGraphics.HorizontalTextControl.HorCenter, AGraphics.HorizontalTextControl.HorRight };
            var v = new[] { AGraphics.VerticalTextControl.VertTop, AGraphics.VerticalTextControl.VertMiddle, AGraphics.VerticalTextControl.VertBottom };
            var expected = new[,]
            {
                { AttachmentPoint.TopLeft, AttachmentPoint.TopCenter, AttachmentPoint.TopRight },
                { AttachmentPoint.MiddleLeft, AttachmentPoint.MiddleCenter, AttachmentPoint.MiddleRight },
                { AttachmentPoint.BottomLeft, AttachmentPoint.BottomCenter, AttachmentPoint.BottomRight },
            };
            for (int row = 0; row < 3; row++)
                for (int col = 0; col < 3; col++)
                    Assert.Equal(expected[row, col], Module1.GetAttachmentPoint(null, h[col], v[row]));
            // The out-of-range value 7 for either control falls back to BottomLeft.
            Assert.Equal(AttachmentPoint.BottomLeft, Module1.GetAttachmentPoint(null, (AGraphics.HorizontalTextControl)7, AGraphics.VerticalTextControl.VertTop));
            Assert.Equal(AttachmentPoint.BottomLeft, Module1.GetAttachmentPoint(null, AGraphics.HorizontalTextControl.HorRight, (AGraphics.VerticalTextControl)7));
        }

        [Fact]
        public void DxfFileStartRegistersAFreshHostEachTime()
        {
            // Each Initialize makes a DwgHost current, and NotSame shows the second start does not
            // reuse the first host. Every Initialize is paired with a Terminate.
            Module1.InitializeDxfFile();
            var first = Assert.IsType<DwgHost>(HostApplicationServices.Current);
            Module1.TerminateDxfFile();
            Module1.InitializeDxfFile();
            Assert.NotSame(first, Assert.IsType<DwgHost>(HostApplicationServices.Current));
            Module1.TerminateDxfFile();
        }

        [Fact]
        public void EverySelectLicenseTypeMapsToALicenseType()
        {
            var expected = new Dictionary<SelectLicenseType, CopyProtection.LicenseType>
            {
                [SelectLicenseType.Unknown] = CopyProtection.LicenseType.None,
                [SelectLicenseType.Commercial] = CopyProtection.LicenseType.Commercial,
                [SelectLicenseType.Academic] = CopyProtection.LicenseType.Academic,
                [SelectLicenseType.HomeUse] = CopyProtection.LicenseType.None,
                [SelectLicenseType.Trial] = CopyProtection.LicenseType.Trial,
                [SelectLicenseType.Evaluation] = CopyProtection.LicenseType.Evaluation,
                [SelectLicenseType.Error] = CopyProtection.LicenseType.None,
            };
            // The count check ties this table to the enum, so a new SelectLicenseType member fails
            // here until it is mapped. Unknown, HomeUse and Error all map to None.
            Assert.Equal(Enum.GetValues(typeof(SelectLicenseType)).Length, expected.Count);
            foreach (var type in expected)
                Assert.Equal(type.Value, Module1.ToLicenseType(type.Key));
        }

        [Fact]
        public void GcHandleSlotsStoreGetRetargetAndFree()
        {
            long slot = 0;
            var first = new MText();
            var second = new DBText();
            // StoreEntityHandle writes a nonzero handle into the slot and returns the slot
            // pointer. Both Get and Resolve then return the stored object.
            Assert.True(Module1.StoreEntityHandle((EntityHandle*)&slot, first) == (EntityHandle*)&slot);
            long stored = slot;
            Assert.NotEqual(0L, stored);
            Assert.Same(first, Module1.GetEntityFromHandle((EntityHandle*)&slot));
            Assert.Same(first, Module1.ResolveEntityHandle((EntityHandle*)&slot));

            // Retargeting leaves the handle value in the slot unchanged and swaps only the
            // referenced object. A null target makes Get return null while the handle stays
            // allocated.
            Module1.SetEntityTarget((EntityHandleSlot*)&slot, second);
            Assert.Equal(stored, slot);
            Assert.Same(second, Module1.GetEntityHandleTarget((EntityHandleSlot*)&slot));
            Module1.SetEntityTarget((EntityHandleSlot*)&slot, null);
            Assert.Null(Module1.GetEntityFromHandle((EntityHandle*)&slot));

            // Free sets the slot back to zero, and reading through a zeroed slot throws
            // InvalidOperationException. The address is taken outside the lambda and carried in an
            // IntPtr, because writing &slot inside the lambda would capture slot.
            Module1.FreeEntityHandle((EntityHandleSlot*)&slot);
            Assert.Equal(0L, slot);
            var freed = new IntPtr(&slot);
            Assert.Throws<InvalidOperationException>(() => Module1.GetEntityHandleTarget((EntityHandleSlot*)freed));
        }

        [Fact]
        public void ReleasingAndReplacingDisposeTheOldTargetButKeepTheHandle()
        {
            long slot = 0;
            var database = new Database();
            EngineObject.Store(&slot, database);
            Assert.Same(database, Module1.GetDatabaseFromHandle((DatabaseHandle*)&slot));
            // Releasing disposes the database and clears the target, but the handle remains in the
            // slot until Free zeroes it.
            Module1.ReleaseDatabaseHandle((DatabaseHandle*)&slot);
            Assert.True(database.IsDisposed);
            Assert.NotEqual(0L, slot);
            Assert.Null(Module1.GetDatabaseFromHandle((DatabaseHandle*)&slot));
            Module1.FreeDatabaseHandle((DatabaseHandleSlot*)&slot);
            Assert.Equal(0L, slot);

            var oldSpline = new Spline();
            var newSpline = new Spline();
            EngineObject.Store(&slot, oldSpline);
            // Replacing disposes the old spline, leaves the new one undisposed, and the same slot
            // then resolves to the new spline.
            Module1.ReplaceSplineHandle((SplineHandle*)&slot, newSpline);
            Assert.True(oldSpline.IsDisposed);
            Assert.False(newSpline.IsDisposed);
            Assert.Same(newSpline, Module1.GetSpline((SplineHandleSlot*)&slot));
            Module1.FreeSplineHandle((SplineHandleSlot*)&slot);
            Assert.Equal(0L, slot);
        }

        [Fact]
        public void ExceptionReportNestsEachInnerException()
        {
            var root = new ArgumentException("root cause");
            var middle = new InvalidOperationException("middle", root);
            var top = new ApplicationException("top", middle);
            // Each nesting level adds one space before the label and appends " InnerException".
            // Start markers therefore run from outer to inner, the root message sits in the
            // middle, and end markers close from inner to outer.
            string report = Module1.FormatExceptionReport(top, "A");

            string[] markers =
            {
                "*** Start of Exception A *", "*** Start of Exception  A InnerException *",
                "*** Start of Exception   A InnerException InnerException *", "root cause",
                "*** End of Exception   A InnerException InnerException *", "*** End of Exception  A InnerException *",
                "*** End of Exception A *",
            };
            // at moves past each marker once it is found, so the markers must appear in the listed
            // order and not just somewhere in the report.
            int at = 0;
            foreach (string marker in markers)
            {
                int found = report.IndexOf(marker, at, StringComparison.Ordinal);
                Assert.True(found >= 0, marker + " missing after " + at + " in:\n" + report);
                at = found + marker.Length;
            }
            Assert.StartsWith("*** Start of Exception A *", report);
            // The outer end line is padded with asterisks and finished with a newline.
            Assert.EndsWith("*** End of Exception A *********************************\n", report);
            // The report also contains top.ToString() in full.
            Assert.Contains(top.ToString(), report);

            // With a null label, the text between "Exception" and the asterisks is empty, leaving
            // two spaces. The body is root.ToString(), and every line ends in "\n".
            string unlabelled = Module1.FormatExceptionReport(root, null);
            Assert.Equal("*** Start of Exception  *********************************\n" + root + "\n"
                + "*** End of Exception  *********************************\n", unlabelled);
        }
    }
}
