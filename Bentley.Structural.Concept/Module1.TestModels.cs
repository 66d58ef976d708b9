using Bentley.Structural.Ism.Api_4_0;
using Bentley.Structural.Concept;

// Test models: the stories, outlines and verification repositories that the engine's tests write.

internal partial class Module1
{
    /// <summary>
    /// Reference elevation of the test stories, in mm: one story height above the base.
    /// </summary>
    private const double TestStoryElevation = 3000.0;

    /// <summary>
    /// Closed rectangle from corner (x1, y1) to corner (x2, y2): the first vertex is repeated at the
    /// end, and the corners run anticlockwise when x1 &lt; x2 and y1 &lt; y2.
    /// </summary>
    internal static IIsmPolyline2D MakeRectangle(double x1, double y1, double x2, double y2)
    {
        double[] dataX = { x1, x2, x2, x1, x1 };
        double[] dataY = { y1, y1, y2, y2, y1 };
        return IsmApi.GetApi().GeometryApi.NewPolyline2D(dataX, dataY);
    }

    internal static IIsmPolyline2D RectanglePolyline2D(double x1, double y1, double x2, double y2)
    {
        return MakeRectangle(x1, y1, x2, y2);
    }

    internal static IIsmPolyline2D recslab(double x1, double y1, double x2, double y2)
    {
        return MakeRectangle(x1, y1, x2, y2);
    }

    /// <summary>
    /// The 2D boundary as a flat 3D boundary at the elevation.
    /// </summary>
    internal static IIsmCurve3D Extend2DBoundaryTo3D(IIsmPolyline2D boundaryXY, double elevation)
    {
        return IsmUtil.To3D(boundaryXY, elevation);
    }

    internal static IIsmCurve3D ToCurve3D(IIsmPolyline2D polyline, double elevation)
    {
        return IsmUtil.To3D(polyline, elevation);
    }

    /// <summary>
    /// The concrete of the test models, the same as RunTest1020_15_1_5's.
    /// </summary>
    private static IIsmConcrete CreateTestConcrete(IIsmModel model)
    {
        return CreateConcrete(model, "IsmTest-30", IsmConcreteCompressiveStrengthTest.Cylinder, 30.0, 22.5, IsmConcretePropertyCalc.UserDefined, 22500, 20000, 0.23, 2.4e-6);
    }

    /// <summary>
    /// Adds the test story with the members that RunTest1020_15_1_2 to _4 look up by name: a lower
    /// slab holding the bars along y = 1000 and the beam under them, and an upper slab holding the
    /// bars along y = 4000.
    /// </summary>
    internal static void AddTestStory(IIsmModel ismModel, string storyName)
    {
        IIsmStory story = CreateStories(ismModel, new IsmStoryDef[] { IsmStoryDef.New(storyName, TestStoryElevation) })[0];
        IIsmConcrete concrete = CreateTestConcrete(ismModel);

        AddSurfaceMemberWithBoundary(story, ToCurve3D(RectanglePolyline2D(0, 0, 7000, 2500), TestStoryElevation), 200, concrete).Name = "lower slab";
        AddSurfaceMemberWithBoundary(story, ToCurve3D(RectanglePolyline2D(0, 2500, 7000, 5000), TestStoryElevation), 200, concrete).Name = "upper slab";

        IIsmCurveMember beam = AddStoryCurveMember(story,
            IsmApi.GetApi().GeometryApi.NewLineSegment3D(0, 1000, TestStoryElevation, 7000, 1000, TestStoryElevation), 500, 300, concrete);
        beam.Name = "beam";
        beam.Use = IsmCurveMemberUse.Beam;
    }

    /// <summary>
    /// Writes a verification repository in mm: the story named by the engine, the test concrete, a
    /// 200 thick slab on the slab outline with the opening outlines cut from it, and 400 square
    /// columns standing from the base up to the story at the plan points (x, y pairs).
    /// </summary>
    private static unsafe void WriteTestRepository(NativeBuffer* ismRepPath, NativeBuffer* storyName, string title,
        IsmTestData.SlabName slabOutline, IsmTestData.SlabName[] openingOutlines, double[] columnPoints)
    {
        InitializeApiUnits();
        IIsmApi ismApi = IsmApi.GetApi();
        IIsmModel ismModel = ismApi.CreateModel();
        ismApi.SetApiUnits(IsmLengthUnit.Millimeter, IsmForceUnit.Newton, IsmMassUnit.Kilogram, IsmAngleUnit.Degree, IsmTemperatureUnit.CentigradeCelsius);

        IIsmStory story = CreateStories(ismModel, new IsmStoryDef[] { IsmStoryDef.New(ReadNativeString(storyName), TestStoryElevation) })[0];
        IIsmConcrete concrete = CreateTestConcrete(ismModel);

        IsmSlabOpeningDef[] openings = new IsmSlabOpeningDef[openingOutlines.Length];
        for (int i = 0; i < openingOutlines.Length; i++)
        {
            openings[i] = IsmSlabOpeningDef.New(openingOutlines[i].ToString(), GetTestSlabOutline(openingOutlines[i]), TestStoryElevation);
        }
        AddSlabFromDef(story, IsmSlabDef.New(slabOutline.ToString(), GetTestSlabOutline(slabOutline), TestStoryElevation, 200, 0,
            IsmPlacementSurface.Top, null, concrete.Name, null, openings));

        for (int i = 0; i + 1 < columnPoints.Length; i += 2)
        {
            IIsmCurveMember column = AddRectOrRoundCurveMember(ismModel, ismApi.GeometryApi.NewLineSegment3D(
                columnPoints[i], columnPoints[i + 1], 0, columnPoints[i], columnPoints[i + 1], TestStoryElevation), 400, 400, concrete);
            column.Name = "C" + (i / 2 + 1);
            column.Story = story;
        }

        ismApi.CreateRepository(ReadNativeString(ismRepPath), ismModel, title);
    }

    // Rectangular slab with rectangular openings.
    internal static unsafe void CreateModel31(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        WriteTestRepository(ismRepPath, storyName, "ISM Verification Model 31", IsmTestData.SlabName.SLAB_RECT_BOUNDARY,
            new IsmTestData.SlabName[] { IsmTestData.SlabName.SLAB_RECT_OPENING_1, IsmTestData.SlabName.SLAB_RECT_OPENING_2,
                IsmTestData.SlabName.SLAB_RECT_OPENING_3, IsmTestData.SlabName.SLAB_RECT_OPENING_4, IsmTestData.SlabName.SLAB_RECT_OPENING_5 },
            new double[] { 0, 0, 30000, 0, 30000, 30000, 0, 30000 });
    }

    // Rectangular slab with the openings of the arc tests.
    internal static unsafe void CreateModel32(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        WriteTestRepository(ismRepPath, storyName, "ISM Verification Model 32", IsmTestData.SlabName.SLAB_RECT_FOR_ARC,
            new IsmTestData.SlabName[] { IsmTestData.SlabName.SLAB_RECT_OPENING_FOR_ARC_1, IsmTestData.SlabName.SLAB_RECT_OPENING_FOR_ARC_2 },
            new double[] { 0, 0, 30000, 0, 30000, 31000, 0, 31000 });
    }

    // Slab with two overlapping openings in its middle.
    internal static unsafe void CreateModel33(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        WriteTestRepository(ismRepPath, storyName, "ISM Verification Model 33", IsmTestData.SlabName.SLAB_CONCAVE_OUTTRIM_MIDDLE,
            new IsmTestData.SlabName[] { IsmTestData.SlabName.SLAB_CONCAVE_OUTTRIM_MIDDLE_OPENING_1, IsmTestData.SlabName.SLAB_CONCAVE_OUTTRIM_MIDDLE_OPENING_2 },
            new double[] { 40000, 26000, 50000, 26000, 50000, 36000, 40000, 36000 });
    }

    // Rectangular slab with the long narrow openings of the curve tests.
    internal static unsafe void CreateModel44(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        WriteTestRepository(ismRepPath, storyName, "ISM Verification Model 44", IsmTestData.SlabName.SLAB_RECT_BOUNDARY,
            new IsmTestData.SlabName[] { IsmTestData.SlabName.SLAB_CURVE_OPENING, IsmTestData.SlabName.SLAB_CURVE_OPENING_MULTI_1,
                IsmTestData.SlabName.SLAB_CURVE_OPENING_MULTI_2 },
            new double[] { 0, 0, 30000, 0, 30000, 30000, 0, 30000 });
    }

    // Square slab on a column at each corner and one in the middle.
    internal static unsafe void CreateBriredexC1Model(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        WriteTestRepository(ismRepPath, storyName, "ISM Verification Briredex C1", IsmTestData.SlabName.SLAB_RECT_SELVIZA_ENDD_VERTICAL,
            new IsmTestData.SlabName[0],
            new double[] { 0, 40000, 20000, 40000, 20000, 60000, 0, 60000, 10000, 50000 });
    }

    // Long slab on two rows of four columns.
    internal static unsafe void CreateBriredexC3TypicalModel(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        WriteTestRepository(ismRepPath, storyName, "ISM Verification Briredex C3 Typical", IsmTestData.SlabName.SLAB_RECT_SELVIZA_EEND_VERTICAL,
            new IsmTestData.SlabName[0],
            new double[] { 27500, 37500, 47500, 37500, 67500, 37500, 87500, 37500, 27500, 57500, 47500, 57500, 67500, 57500, 87500, 57500 });
    }

    // Concave slab on columns at its outer corners.
    internal static unsafe void CreateBriredexC3WestModel(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        WriteTestRepository(ismRepPath, storyName, "ISM Verification Briredex C3 West", IsmTestData.SlabName.SLAB_CONCAVE_JOIN_OPENING_1,
            new IsmTestData.SlabName[0],
            new double[] { 40000, 0, 63000, 0, 63000, 10000, 50000, 24000, 40000, 24000 });
    }
}
