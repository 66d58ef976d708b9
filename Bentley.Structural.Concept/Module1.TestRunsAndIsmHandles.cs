/*
 * Builds ISM verification models and converts native handle slots to and from ISM objects. Each
 * test run reads its repository path and story name from NativeBuffer pointers, gets the API from
 * IsmApi.GetApi, creates a model with stories, rebar materials and rebars placed on slabs and
 * members, and writes the model to a repository. The handle helpers treat each handle pointer as a
 * 64-bit slot holding a GCHandle value: Get reads its Target, Set swaps the Target in place, and
 * Free releases the handle and zeroes the slot. A slot should be freed last, because once it is
 * zeroed, GCHandle.FromIntPtr throws InvalidOperationException on any later Get, Set or Free. The
 * Find helpers do linear searches of ISM lists by name or by rebar layout line.
 */
using Bentley.Structural.Concept;
using Bentley.Structural.Ism.Api_4_0;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
    //Task 1020.15

    //Task 1020.15.1.2 Create an ISM model with steel T8, T10 in slabs and a beam

    internal static unsafe void RunTest1020_15_1_2(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        string storyNameText = ReadNativeString(storyName);
        IIsmApi ismApi = IsmApi.GetApi();
        IIsmGeometryApi ismGeomApi = ismApi.GeometryApi;
        IIsmModel ismModel = ismApi.CreateModel();

        //Add a story for the model
        AddTestStory(ismModel, storyNameText);
        // The story is looked up by the name just passed to AddTestStory. If it has no
        // ReferenceElevation, every rebar point below is placed at z = -1.0.
        IIsmStory story = FindStoryByName(ismModel, storyNameText);
        double zElevation = story.ReferenceElevation.HasValue ? story.ReferenceElevation.Value : -1.0;

        string upperSlabName = "upper slab";
        // FindObjectByName returns null when no object has this name, and a null reference casts
        // to IIsmSurfaceMember without error. The slab or beam value handed to the rebar helpers
        // can therefore be null.
        IIsmSurfaceMember upperSlab = (IIsmSurfaceMember)Module1.FindObjectByName(ismModel.GetObjects(), upperSlabName);
        string lowerSlabName = "lower slab";
        IIsmSurfaceMember lowerSlab = (IIsmSurfaceMember)Module1.FindObjectByName(ismModel.GetObjects(), lowerSlabName);
        string beamName = "beam";
        IIsmCurveMember beam = (IIsmCurveMember)Module1.FindObjectByName(ismModel.GetObjects(), beamName);

        string t8Name = "Ism-T8";
        // Both materials get the same yield stress of 200000.0. They differ only in name and in
        // area: 50.3 here and 78.5 for T10.
        IIsmRebarMaterial rebarT8 = ismModel.AddRebarMaterial(null);
        rebarT8.Name = t8Name;
        double? area = 50.3D;
        rebarT8.Area = area;
        double? yieldStress = 200000.0;
        rebarT8.YieldStress = yieldStress;

        string t10Name = "Ism-T10";
        IIsmRebarMaterial rebarT10 = ismModel.AddRebarMaterial(null);
        rebarT10.Name = t10Name;
        double? area2 = 78.5;
        rebarT10.Area = area2;
        double? yieldStress2 = 200000.0;
        rebarT10.YieldStress = yieldStress2;

        // Both rebars run from x 0 to 7000 along a fixed y at the story elevation, at y 4000 in
        // the upper slab and y 1000 in the lower slab. Only the U tie returned by
        // CreateOpenUTieRebar is linked to the beam through AddMember.
        CreateRectangleTieRebar(upperSlab, ismGeomApi.NewPoint3D(0, 4000, zElevation), ismGeomApi.NewPoint3D(7000, 4000, zElevation), 100, 100, 1000, rebarT8);
        CreateOpenUTieRebar(lowerSlab, ismGeomApi.NewPoint3D(0, 1000, zElevation), ismGeomApi.NewPoint3D(7000, 1000, zElevation), 100, 100, 1000, rebarT10).AddMember(beam);

        //save to rep() file
        ismApi.CreateRepository(ReadNativeString(ismRepPath), ismModel, "ISM Verification Test 1020.15.1.2");
    }

    //Task 1020.15.1.3 Create an ISM model with steel T8, T10 and additional straight rebars in slabs

    internal static unsafe void RunTest1020_15_1_3(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        string storyNameText = ReadNativeString(storyName);
        IIsmApi ismApi = IsmApi.GetApi();
        IIsmGeometryApi ismGeomApi = ismApi.GeometryApi;
        IIsmModel ismModel = ismApi.CreateModel();

        //Add a story for the model
        AddTestStory(ismModel, storyNameText);
        IIsmStory story = FindStoryByName(ismModel, storyNameText);
        double zElevation = story.ReferenceElevation.HasValue ? story.ReferenceElevation.Value : -1.0;

        string upperSlabName = "upper slab";
        IIsmSurfaceMember upperSlab = (IIsmSurfaceMember)Module1.FindObjectByName(ismModel.GetObjects(), upperSlabName);
        string lowerSlabName = "lower slab";
        IIsmSurfaceMember lowerSlab = (IIsmSurfaceMember)Module1.FindObjectByName(ismModel.GetObjects(), lowerSlabName);
        string beamName = "beam";
        IIsmCurveMember beam = (IIsmCurveMember)Module1.FindObjectByName(ismModel.GetObjects(), beamName);

        string t8Name = "Ism-T8";
        IIsmRebarMaterial rebarT8 = ismModel.AddRebarMaterial(null);
        rebarT8.Name = t8Name;
        double? area = 50.3D;
        rebarT8.Area = area;
        double? yieldStress = 200000.0;
        rebarT8.YieldStress = yieldStress;

        string t10Name = "Ism-T10";
        IIsmRebarMaterial rebarT10 = ismModel.AddRebarMaterial(null);
        rebarT10.Name = t10Name;
        double? area2 = 78.5;
        rebarT10.Area = area2;
        double? yieldStress2 = 200000.0;
        rebarT10.YieldStress = yieldStress2;

        CreateRectangleTieRebar(upperSlab, ismGeomApi.NewPoint3D(0, 4000, zElevation), ismGeomApi.NewPoint3D(7000, 4000, zElevation), 100, 100, 1000, rebarT8);

        // This straight rebar shares the rectangle tie's endpoints exactly, so the two rebars sit
        // on the same line in the upper slab.
        CreateStraightRebar(upperSlab, ismGeomApi.NewPoint3D(0, 4000, zElevation), ismGeomApi.NewPoint3D(7000, 4000, zElevation), 100,  1000, rebarT8);


        CreateOpenUTieRebar(lowerSlab, ismGeomApi.NewPoint3D(0, 1000, zElevation), ismGeomApi.NewPoint3D(7000, 1000, zElevation), 100, 100, 1000, rebarT10).AddMember(beam);

        // Like the U tie above it, this straight rebar lies on the y = 1000 line and is also
        // linked to the beam.
        CreateStraightRebar(lowerSlab, ismGeomApi.NewPoint3D(0, 1000, zElevation), ismGeomApi.NewPoint3D(7000, 1000, zElevation), 100, 1000, rebarT10).AddMember(beam);
        //save to rep() file
        ismApi.CreateRepository(ReadNativeString(ismRepPath), ismModel, "ISM Verification Test 1020.15.1.3");
    }

    //Task 1020.15.1.4 Create an ISM model with steel T8, T10 and crossing additional straight rebars in slabs

    internal static unsafe void RunTest1020_15_1_4(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        string storyNameText = ReadNativeString(storyName);
        IIsmApi ismApi = IsmApi.GetApi();
        IIsmGeometryApi ismGeomApi = ismApi.GeometryApi;
        IIsmModel ismModel = ismApi.CreateModel();

        //Add a story for the model
        AddTestStory(ismModel, storyNameText);
        IIsmStory story = FindStoryByName(ismModel, storyNameText);
        double zElevation = story.ReferenceElevation.HasValue ? story.ReferenceElevation.Value : -1.0;

        string upperSlabName = "upper slab";
        IIsmSurfaceMember upperSlab = (IIsmSurfaceMember)Module1.FindObjectByName(ismModel.GetObjects(), upperSlabName);
        string lowerSlabName = "lower slab";
        IIsmSurfaceMember lowerSlab = (IIsmSurfaceMember)Module1.FindObjectByName(ismModel.GetObjects(), lowerSlabName);
        string beamName = "beam";
        IIsmCurveMember beam = (IIsmCurveMember)Module1.FindObjectByName(ismModel.GetObjects(), beamName);

        string t8Name = "Ism-T8";
        IIsmRebarMaterial rebarT8 = ismModel.AddRebarMaterial(null);
        rebarT8.Name = t8Name;
        double? area = 50.3D;
        rebarT8.Area = area;
        double? yieldStress = 200000.0;
        rebarT8.YieldStress = yieldStress;

        string t10Name = "Ism-T10";
        IIsmRebarMaterial rebarT10 = ismModel.AddRebarMaterial(null);
        rebarT10.Name = t10Name;
        double? area2 = 78.5;
        rebarT10.Area = area2;
        double? yieldStress2 = 200000.0;
        rebarT10.YieldStress = yieldStress2;

        CreateRectangleTieRebar(upperSlab, ismGeomApi.NewPoint3D(0, 4000, zElevation), ismGeomApi.NewPoint3D(7000, 4000, zElevation), 100, 100, 1000, rebarT8);

        CreateStraightRebar(upperSlab, ismGeomApi.NewPoint3D(0, 4000, zElevation), ismGeomApi.NewPoint3D(7000, 4000, zElevation), 100, 1000, rebarT8);
        // This rebar repeats the previous one with its start and end swapped, giving two straight
        // rebars on one line that run in opposite directions.
        CreateStraightRebar(upperSlab, ismGeomApi.NewPoint3D(7000, 4000, zElevation), ismGeomApi.NewPoint3D(0, 4000, zElevation), 100, 1000, rebarT8);


        CreateOpenUTieRebar(lowerSlab, ismGeomApi.NewPoint3D(0, 1000, zElevation), ismGeomApi.NewPoint3D(7000, 1000, zElevation), 100, 100, 1000, rebarT10).
            AddMember(beam);
        // The two lower-slab diagonals cross. The first line is y = 1500 - x/7, the second is y =
        // 500 + x/7, and they meet at x 3500, y 1000. That point lies on the U tie's line from
        // (0,1000) to (7000,1000).
        CreateStraightRebar(lowerSlab, ismGeomApi.NewPoint3D(0, 1500, zElevation), ismGeomApi.NewPoint3D(7000, 500, zElevation), 100, 1000, rebarT10).AddMember(beam);
        CreateStraightRebar(lowerSlab, ismGeomApi.NewPoint3D(7000, 1500, zElevation), ismGeomApi.NewPoint3D(0, 500, zElevation), 100, 1000, rebarT10).AddMember(beam);

        //save to rep() file
        ismApi.CreateRepository(ReadNativeString(ismRepPath), ismModel, "ISM Verification Test 1020.15.1.4");
    }

    //Task 1020.15.1.5 Create an ISM model with a slab, openings, a wall and steel T8, T10 rebars

    internal static unsafe void RunTest1020_15_1_5(NativeBuffer* ismRepPath, NativeBuffer* storyName)
    {
        // The length, force, mass, angle and temperature units are set on the API before any
        // coordinates are assigned, so every value below is read in millimetres, newtons,
        // kilograms, degrees and Celsius.
        InitializeApiUnits();
        IIsmApi ismApi = IsmApi.GetApi();
        IIsmGeometryApi ismGeomApi = ismApi.GeometryApi;
        IIsmModel ismModel = ismApi.CreateModel();

        //Set unit for ISM API
        ismApi.SetApiUnits(IsmLengthUnit.Millimeter, IsmForceUnit.Newton, IsmMassUnit.Kilogram, IsmAngleUnit.Degree, IsmTemperatureUnit.CentigradeCelsius);

        // This run adds its own three stories instead of calling AddTestStory. The named story is
        // at 3141, a "Below-" story at 0 and an "Above-" story at 3141 + 3141 = 6282.
        string storyNameText = ReadNativeString(storyName);
        IIsmStory topStory = ismModel.AddStory(null);
        topStory.Name = storyNameText;
        topStory.ReferenceElevation = 3141.0;
        IIsmStory bottomStory = ismModel.AddStory(null);
        bottomStory.Name = "Below-" + storyNameText;
        bottomStory.ReferenceElevation = 0.0;
        IIsmStory topTopStory = ismModel.AddStory(null);
        topTopStory.Name = "Above-" + storyNameText;
        topTopStory.ReferenceElevation = 3141 + 3141;

        // Add a concrete object for testing
        IIsmConcrete concrete = CreateConcrete(ismModel, "IsmTest-30", IsmConcreteCompressiveStrengthTest.Cylinder, 30.0, 22.5, IsmConcretePropertyCalc.UserDefined, 22500, 20000, 0.23, 2.4e-6);

        string t8Name = "Ism-T8";
        IIsmRebarMaterial rebarT8 = ismModel.AddRebarMaterial(null);
        rebarT8.Name = t8Name;
        double? area = 50.3D;
        rebarT8.Area = area;
        double? yieldStress = 200000.0;
        rebarT8.YieldStress = yieldStress;

        string t10Name = "Ism-T10";
        IIsmRebarMaterial rebarT10 = ismModel.AddRebarMaterial(null);
        rebarT10.Name = t10Name;
        double? area2 = 78.5;
        rebarT10.Area = area2;
        double? yieldStress2 = 200000.0;
        rebarT10.YieldStress = yieldStress2;

        // Add a slab
        IIsmPolyline2D slabOutlineLocation = RectanglePolyline2D(0, 0, 20000, 5000);
        // The slab outline is raised to z 3141, matching topStory's ReferenceElevation. The wall
        // line and every rebar below use the same elevation.
        IIsmSurfaceMember slab = AddSurfaceMemberWithBoundary(topStory, ToCurve3D(slabOutlineLocation, 3141.0), 200, concrete);

        // The wall line runs from x 0 to 10000 at y 2500 and z 3141. It passes through every rebar
        // column from x 1000 to 10000.
        IIsmLineSegment3D wallLocation = ismGeomApi.NewLineSegment3D(0, 2500, 3141, 10000, 2500, 3141);

        IIsmCurveMember wall = AddStoryCurveMember(topStory, wallLocation, 500, 600, concrete);

        // Rebars are placed at x 1000, 2000 and so on up to 10000, cycling through U tie,
        // rectangle tie and straight types and alternating T8 and T10. Some endpoints use y -1000
        // or 6000, which lies outside the 0 to 5000 span given for the slab outline.
        CreateOpenUTieRebar(slab, IsmUtil.To3D(ismGeomApi.NewPoint2D(1000, 0), 3141), IsmUtil.To3D(ismGeomApi.NewPoint2D(1000, 5000), 3141), 100, 100, 100, rebarT8).
            AddMember(wall);

        CreateRectangleTieRebar(slab, IsmUtil.To3D(ismGeomApi.NewPoint2D(2000, 1000), 3141), IsmUtil.To3D(ismGeomApi.NewPoint2D(2000, 4000), 3141), 100, 100, 100, rebarT10).AddMember(wall);

        // The AtElevation helpers take 2D points plus the elevation 3141 as a separate argument.
        // The calls above build 3D points first with IsmUtil.To3D.
        CreateStraightPerpendicularRebarAtElevation(slab, ismGeomApi.NewPoint2D(3000, -1000), ismGeomApi.NewPoint2D(3000, 4000), 3141, 100, 100, rebarT8).AddMember(wall);

        CreateOpenUTieRebar(slab, IsmUtil.To3D(ismGeomApi.NewPoint2D(4000, 1000), 3141), IsmUtil.To3D(ismGeomApi.NewPoint2D(4000, 6000), 3141), 100, 100, 100, rebarT10).AddMember(wall);

        // This call, at x 5000, is the last one linked to the wall. The rebars from x 6000 onward
        // get no AddMember call.
        CreateRectangleTieRebarAtElevation(slab, ismGeomApi.NewPoint2D(5000, -1000), ismGeomApi.NewPoint2D(5000, 6000), 3141, 100, 100, 100, rebarT8).AddMember(wall);

        CreateStraightPerpendicularRebarAtElevation(slab, ismGeomApi.NewPoint2D(6000, 0), ismGeomApi.NewPoint2D(6000, 5000), 3141, 100, 100, rebarT10);

        CreateOpenUTieRebarAtElevation(slab, ismGeomApi.NewPoint2D(7000, 1000), ismGeomApi.NewPoint2D(7000, 4000), 3141, 100, 100, 100, rebarT8);

        CreateRectangleTieRebarAtElevation(slab, ismGeomApi.NewPoint2D(8000, -1000), ismGeomApi.NewPoint2D(8000, 4000), 3141, 100, 100, 100, rebarT10);

        CreateStraightPerpendicularRebarAtElevation(slab, ismGeomApi.NewPoint2D(9000, 1000), ismGeomApi.NewPoint2D(9000, 6000), 3141, 100, 100, rebarT8);


        CreateOpenUTieRebarAtElevation(slab, ismGeomApi.NewPoint2D(10000, -1000), ismGeomApi.NewPoint2D(10000, 6000), 3141, 100, 100, 100, rebarT10);


        // Both openings share the x values 5950 and 10050. These bracket the rebars placed at x
        // 6000 through 10000, so those rebars pass through the two openings.
        AddSlabOpening(slab, RectanglePolyline2D(5950, 950, 10050, 1500), 3141d);

        AddSlabOpening(slab, RectanglePolyline2D(5950, 3500, 10050, 4050), 3141d);

        //save to rep() file
        ismApi.CreateRepository(ReadNativeString(ismRepPath), ismModel, "ISM Verification Test 1020.15.1.5");
    }

    /// <summary>
    /// Reinterprets the ref pointer as a GeometryApiHandle pointer, so the ref must point at a slot
    /// holding a GCHandle value.
    /// </summary>
    internal static unsafe IIsmGeometryApi GetGeometryApi(GeometryApiRef* geometryApiRef)
    {
        return GetGeometryApiFromHandle((GeometryApiHandle*)geometryApiRef);
    }

    /// <summary>
    /// Reinterprets the ref pointer as a ModelHandle pointer and reads the model through
    /// GetModelFromHandle. GetModelFromRefAlias below has an identical body.
    /// </summary>
    internal static unsafe IIsmModel GetModelFromRef(ModelRef* modelRef)
    {
        return GetModelFromHandle((ModelHandle*)modelRef);
    }

    internal static unsafe IIsmModel GetModelFromRefAlias(ModelRef* modelRef)
    {
        return GetModelFromHandle((ModelHandle*)modelRef);
    }

    /// <summary>
    /// Releases the GCHandle stored in the slot and writes 0 back into it. After this, any Get, Set
    /// or Free on the same slot throws InvalidOperationException from GCHandle.FromIntPtr.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeApiHandle(ApiHandle* handle)
    {
        // The first eight bytes at the handle pointer are read as the raw GCHandle value.
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Returns the object the stored GCHandle refers to. The result is null if the Target is null,
    /// and the cast throws InvalidCastException if the Target is not an IIsmApi.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IIsmApi GetApiFromHandle(ApiHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        return (IIsmApi)gcHandle.Target;
    }

    /// <summary>
    /// Same release-and-zero sequence as FreeApiHandle, applied to a geometry API slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeGeometryApiHandle(GeometryApiHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Returns the stored Target cast to IIsmGeometryApi. The cast throws InvalidCastException for
    /// any other type.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IIsmGeometryApi GetGeometryApiFromHandle(GeometryApiHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        return (IIsmGeometryApi)gcHandle.Target;
    }

    /// <summary>
    /// Same release-and-zero sequence as FreeApiHandle, applied to a model slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeModelHandle(ModelHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Returns the stored Target cast to IIsmModel. GetModelFromRef and GetModelFromRefAlias both
    /// end here.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IIsmModel GetModelFromHandle(ModelHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        return (IIsmModel)gcHandle.Target;
    }

    /// <summary>
    /// Same release-and-zero sequence as FreeApiHandle, applied to a story slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeStoryHandle(StoryHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Replaces the object behind an existing GCHandle without allocating a new handle, so the slot
    /// keeps its value and anything holding it sees the new target. The same pointer that was
    /// passed in is returned.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ApiHandle* SetApiHandleTarget(ApiHandle* handle, IIsmApi target)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        gcHandle.Target = target;
        return handle;
    }

    /// <summary>
    /// Same in-place Target swap as SetApiHandleTarget, for a geometry API slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe GeometryApiHandle* SetGeometryApiHandleTarget(GeometryApiHandle* handle, IIsmGeometryApi target)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        gcHandle.Target = target;
        return handle;
    }

    /// <summary>
    /// Same in-place Target swap as SetApiHandleTarget, for a model slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ModelHandle* SetModelHandleTarget(ModelHandle* handle, IIsmModel target)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        gcHandle.Target = target;
        return handle;
    }

    /// <summary>
    /// Same in-place Target swap as SetApiHandleTarget, for a story slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe StoryHandle* SetStoryHandleTarget(StoryHandle* handle, IIsmStory target)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        gcHandle.Target = target;
        return handle;
    }

    /// <summary>
    /// Returns the stored Target cast to IIsmStory. A slot freed by FreeStoryHandle throws here
    /// instead of returning an object.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IIsmStory GetStoryFromHandle(StoryHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)handle));
        return (IIsmStory)gcHandle.Target;
    }

    /// <summary>
    /// Returns the first object in list order whose Name equals objName, or null if none does. With
    /// duplicate names, only the earliest object is ever found.
    /// </summary>
    internal static IIsmObject FindObjectByName(IList<IIsmObject> objectList, string objName)
    {
        foreach (IIsmObject obj in objectList)
        {
            // Objects with a null Name are skipped. String.Equals is ordinal and case-sensitive,
            // and a null objName never matches.
            if ((obj.Name != null) && obj.Name.Equals(objName))
            {
                return obj;
            }
        }

        return null;
    }

    /// <summary>
    /// Same first-match search as FindObjectByName, limited to a list of concrete objects.
    /// </summary>
    internal static IIsmConcrete FindConcreteByName(IList<IIsmConcrete> objectList, string objName)
    {
        foreach (IIsmConcrete obj in objectList)
        {
            if ((obj.Name != null) && obj.Name.Equals(objName))
            {
                return obj;
            }
        }

        return null;
    }



    /// <summary>
    /// A direct cast of the curve. A null curve comes back as null, and any curve that is not a
    /// line segment throws InvalidCastException, which the catch passes on unchanged.
    /// </summary>
    internal static IIsmLineSegment3D CastToLineSegment3D(IIsmCurve3D obj)
    {
        try
        {
            return (IIsmLineSegment3D)obj;
        }
        catch (InvalidCastException)
        {
            throw;
        }
    }

    /// <summary>
    /// Same first-match search as FindObjectByName, over rebar materials. A null or unmatched name
    /// yields null.
    /// </summary>
    internal static IIsmRebarMaterial FindRebarMaterialByName(IList<IIsmRebarMaterial> objectList, string objName)
    {
        foreach (IIsmRebarMaterial obj in objectList)
        {
            if ((obj.Name != null) && obj.Name.Equals(objName))
            {
                return obj;
            }
        }

        return null;
    }



    /// <summary>
    /// Collects every rebar whose layout path equals location, not just the first match. The result
    /// is an empty list when nothing matches and is never null.
    /// </summary>
    internal static IList<IIsmStraightPerpendicularRebar> FindStraightPerpendicularRebarsAt(IList<IIsmStraightPerpendicularRebar> rebarsToSearch, IIsmLineSegment3D location)
    {
        List<IIsmStraightPerpendicularRebar> targetRebars = new List<IIsmStraightPerpendicularRebar>();
        IIsmLineSegment3D ismRebarLocation;
        foreach (IIsmStraightPerpendicularRebar obj in rebarsToSearch)
        {
            ismRebarLocation = Module1.CastToLineSegment3D(obj.LayoutPath);
            // Rebars with a null layout path are skipped by the null check. A layout path that is
            // not a line segment throws from CastToLineSegment3D and ends the whole search. The
            // match uses the ISM Equals overload with the two tolerances 0.0001 and 0.01.
            if ((ismRebarLocation != null) && ismRebarLocation.Equals(location, 0.0001, 0.01))
            {
                targetRebars.Add(obj);
            }
        }


        return targetRebars;
    }

    /// <summary>
    /// Same matching rules as FindStraightPerpendicularRebarsAt, applied to open U tie rebars.
    /// </summary>
    internal static IList<IIsmOpenUTieRebar> FindOpenUTieRebarsAt(IList<IIsmOpenUTieRebar> rebarsToSearch, IIsmLineSegment3D location)
    {
        List<IIsmOpenUTieRebar> targetRebars = new List<IIsmOpenUTieRebar>();
        IIsmLineSegment3D ismRebarLocation;
        foreach (IIsmOpenUTieRebar obj in rebarsToSearch)
        {
            ismRebarLocation = Module1.CastToLineSegment3D(obj.LayoutPath);
            if ((ismRebarLocation != null) && ismRebarLocation.Equals(location, 0.0001, 0.01))
            {
                targetRebars.Add(obj);
            }
        }



        return targetRebars;
    }

    /// <summary>
    /// Same matching rules as FindStraightPerpendicularRebarsAt, applied to rectangle tie rebars.
    /// </summary>
    internal static IList<IIsmRectangleTieRebar> FindRectangleTieRebarsAt(IList<IIsmRectangleTieRebar> rebarsToSearch, IIsmLineSegment3D location)
    {
        List<IIsmRectangleTieRebar> targetRebars = new List<IIsmRectangleTieRebar>();
        IIsmLineSegment3D ismRebarLocation;
        foreach (IIsmRectangleTieRebar obj in rebarsToSearch)
        {
            ismRebarLocation = Module1.CastToLineSegment3D(obj.LayoutPath);
            if ((ismRebarLocation != null) && ismRebarLocation.Equals(location, 0.0001, 0.01))
            {
                targetRebars.Add(obj);
            }
        }



        return targetRebars;
    }
}
