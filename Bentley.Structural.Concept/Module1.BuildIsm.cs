using System;
using System.Collections.Generic;
using Bentley.Structural.Ism.Api_4_0;
using Bentley.Structural.Concept;

// Building ISM objects from the engine's objects, and the passes that prepare a model read from a
// repository for the engine.

internal partial class Module1
{
    /// <summary>
    /// Reference elevation of a story that has none (see GetStoryElevationMm).
    /// </summary>
    internal const double DefaultReferenceElevation = 0.0;

    /// <summary>
    /// Clear cover from the surface rebar to the surface of its member, in mm.
    /// </summary>
    internal static double ClearCoverToSurface()
    {
        return ClearCoverToSurfaceMm;
    }

    private const double ClearCoverToSurfaceMm = 25.0;

    internal static double Max(double p0, double p1)
    {
        return Math.Max(p0, p1);
    }

    /// <summary>
    /// The engine object's value of the ISM property of that name, or null when the engine object
    /// has none.
    /// </summary>
    private static object GetEngineValue(EngineObject cptObject, string propertyName)
    {
        object value;
        cptObject.Properties.TryGetValue(propertyName, out value);
        return value;
    }

    /// <summary>
    /// Copies the engine concrete's values into the ISM concrete; a value the engine concrete does
    /// not have is left unset, so HasSameConcreteProperties counts it as different.
    /// </summary>
    internal static unsafe void PopulateIsmConcrete(AppObjectHandle* cptConcrete, IIsmConcrete ismConcrete)
    {
        EngineObject concrete = EngineObject.From(cptConcrete);
        ismConcrete.Name = (string)GetEngineValue(concrete, "Name");
        ismConcrete.CompressiveStrengthTest = (IsmConcreteCompressiveStrengthTest?)GetEngineValue(concrete, "CompressiveStrengthTest");
        ismConcrete.CompressiveStrength = (double?)GetEngineValue(concrete, "CompressiveStrength");
        ismConcrete.FirstLoadCompressiveStrength = (double?)GetEngineValue(concrete, "FirstLoadCompressiveStrength");
        ismConcrete.ElasticModulusCalc = (IsmConcretePropertyCalc?)GetEngineValue(concrete, "ElasticModulusCalc");
        ismConcrete.SpecifiedElasticModulus = (double?)GetEngineValue(concrete, "SpecifiedElasticModulus");
        ismConcrete.FirstLoadSpecifiedElasticModulus = (double?)GetEngineValue(concrete, "FirstLoadSpecifiedElasticModulus");
        ismConcrete.PoissonsRatio = (double?)GetEngineValue(concrete, "PoissonsRatio");
        ismConcrete.UnitMass = (double?)GetEngineValue(concrete, "UnitMass");
        ismConcrete.UnitMassForLoads = (double?)GetEngineValue(concrete, "UnitMassForLoads");
    }

    /// <summary>
    /// Adds a rebar material to the model with the engine rebar material's values.
    /// </summary>
    internal static unsafe IIsmRebarMaterial PopulateIsmRebarMaterial(AppObjectHandle* cptRebarMat, IIsmModel ismModel)
    {
        EngineObject rebarMat = EngineObject.From(cptRebarMat);
        IIsmRebarMaterial ismRebarMat = ismModel.AddRebarMaterial(null);
        ismRebarMat.Name = (string)GetEngineValue(rebarMat, "Name");
        ismRebarMat.Area = (double?)GetEngineValue(rebarMat, "Area");
        ismRebarMat.SetProperty("Coating", (IsmRebarCoating?)GetEngineValue(rebarMat, "Coating"));
        ismRebarMat.YieldStress = (double?)GetEngineValue(rebarMat, "YieldStress");
        return ismRebarMat;
    }

    /// <summary>
    /// Fills ismLoadCase, or a new load case of the working model when it is null, from the engine
    /// loading. The load cause follows the loading type (MapLoadingType).
    /// </summary>
    internal static unsafe IIsmLoadCase PopulateIsmLoadCase(AppObjectHandle* cptLoading, IIsmLoadCase ismLoadCase, ValueType modelData)
    {
        EngineObject loading = EngineObject.From(cptLoading);
        if (ismLoadCase == null)
        {
            ismLoadCase = ((ManagedAppModelData)modelData).GetModel().AddLoadCase(null);
        }
        ismLoadCase.Name = (string)GetEngineValue(loading, "Name");
        ismLoadCase.LoadCause = MapLoadingType(GetLoadingType(cptLoading));
        ismLoadCase.AnalysisKind = (IsmAnalysisKind?)GetEngineValue(loading, "AnalysisKind");
        ismLoadCase.IncludesSelfWeightLoads = (bool?)GetEngineValue(loading, "IncludesSelfWeightLoads");
        return ismLoadCase;
    }

    /// <summary>
    /// The rebar material of the working model that the engine's transverse rebar names. A rebar
    /// that names none, or one the model does not have, is recorded as a rebar without material and
    /// gets null.
    /// </summary>
    internal static unsafe IIsmRebarMaterial GetTransverseRebarMaterial(ValueType modelData, AppObjectHandle* cptTransRebar)
    {
        ManagedAppModelData appModelData = (ManagedAppModelData)modelData;
        string materialName = (string)GetEngineValue(EngineObject.From(cptTransRebar), "Material");
        IIsmRebarMaterial rebarMat = null;
        if (materialName != null)
        {
            rebarMat = TryGetRebarMaterial(FindObjectByName(appModelData.GetModel().GetObjects(), materialName));
        }
        if (rebarMat == null)
        {
            // The id list is shared by every copy of the boxed model data.
            appModelData.AddCptRebarIdWithNoMaterial(GetObjectUid(GetObjectHandle((NativeRecord34*)cptTransRebar)));
        }
        return rebarMat;
    }

    /// <summary>
    /// All the concept members (slabs, footings, walls, beams, columns) of the working model.
    /// </summary>
    internal static IList<IIsmMember> GetConceptMembers(ValueType modelData)
    {
        return IsmUtil.GetConceptMembers(((ManagedAppModelData)modelData).GetModel());
    }

    /// <summary>
    /// Creates the engine's layout line for an ISM beam and maps the beam to it.
    /// </summary>
    internal static void CreateBeamLayoutLine(ValueType appModelData, IIsmCurveMember curveMbr)
    {
        CreateLayoutLine(appModelData, curveMbr);
    }

    /// <summary>
    /// Creates the engine's layout line for an ISM column and maps the column to it.
    /// </summary>
    internal static void CreateColumnLayoutLine(ValueType appModelData, IIsmCurveMember curveMbr)
    {
        CreateLayoutLine(appModelData, curveMbr);
    }

    /// <summary>
    /// The layout line carries the member's name, use, location and section; the engine tells beams
    /// from columns by the use.
    /// </summary>
    private static unsafe void CreateLayoutLine(ValueType appModelData, IIsmCurveMember curveMbr)
    {
        EngineObject layoutLine = new EngineObject();
        layoutLine.Properties["Name"] = curveMbr.Name;
        layoutLine.Properties["Use"] = curveMbr.Use;
        layoutLine.Properties["Location"] = curveMbr.Location;
        layoutLine.Properties["Section"] = curveMbr.Section;
        ConceptEngine.LayoutLines.Add(layoutLine);

        // The mapping keys on the engine uid, so the slot is needed only while it is made.
        AppObjectHandle cptObj;
        EngineObject.Store(&cptObj, layoutLine);
        ((ManagedAppModelData)appModelData).AddObjectMapping(curveMbr, &cptObj);
        EngineObject.Free(&cptObj);
    }

    /// <summary>
    /// Stores the ids of the ISM objects made for the engine object on it, where the engine reads
    /// them back (GetBarIds) when the object is exported again.
    /// </summary>
    internal static unsafe void ApplyToObjects(AppObjectHandle* appObject, IList<string> ids)
    {
        List<string> objectIds = EngineObject.From(appObject).BarIds;
        objectIds.Clear();
        objectIds.AddRange(ids);
    }

    /// <summary>
    /// A straight rebar joins the first cluster whose base rebar lies on the same line in plan, as
    /// SearchStraightRebarsInList compares them; one that fits no cluster goes to
    /// unmatchedStraightRebar.
    /// </summary>
    internal static void MatchStraightRebarToCluster(IIsmStraightPerpendicularRebar straightRebar,
        IList<PerpendicularRebarCluster> perpRebarClusters, IList<IIsmStraightPerpendicularRebar> unmatchedStraightRebar)
    {
        IList<IIsmStraightPerpendicularRebar> rebarsToSearch = new List<IIsmStraightPerpendicularRebar>();
        rebarsToSearch.Add(straightRebar);
        foreach (PerpendicularRebarCluster cluster in perpRebarClusters)
        {
            // A base rebar whose layout path is not a line segment matches nothing.
            IIsmLineSegment3D basePath = cluster.BaseRebar.LayoutPath as IIsmLineSegment3D;
            if (basePath != null && SearchStraightRebarsInList(rebarsToSearch, IsmUtil.To2D(basePath)).Count == 1)
            {
                cluster.Add(straightRebar);
                return;
            }
        }
        unmatchedStraightRebar.Add(straightRebar);
    }

    /// <summary>
    /// Slabs and footings, and their modifiers, that name no top, middle or bottom placement are
    /// placed by their top surface, the placement IsmUtil.GetElevationRange reads a missing one as.
    /// </summary>
    internal static void StandardizeSlabOrFootingPlacement(IIsmSurfaceMember surfaceMember)
    {
        StandardizeRegionPlacement(surfaceMember, IsmPlacementSurface.Top);
        foreach (IIsmSurfaceMemberModifier modifier in surfaceMember.Modifiers)
        {
            StandardizeRegionPlacement(modifier, IsmPlacementSurface.Top);
        }
    }

    /// <summary>
    /// Walls and other surface members that name no top, middle or bottom placement are placed by
    /// their middle surface, as InitializeWallMember places walls.
    /// </summary>
    internal static void StandardizeSurfaceMemberPlacement(IIsmSurfaceMember surfaceMember)
    {
        StandardizeRegionPlacement(surfaceMember, IsmPlacementSurface.Middle);
    }

    /// <summary>
    /// Only the placements that the engine reads (GetPlacementOffset) are kept.
    /// </summary>
    private static void StandardizeRegionPlacement(IIsmSurfaceMemberRegion region, IsmPlacementSurface standardPlacement)
    {
        IsmPlacementSurface? placement = region.PlacementSurface;
        if (placement != IsmPlacementSurface.Top && placement != IsmPlacementSurface.Middle && placement != IsmPlacementSurface.Bottom)
        {
            region.PlacementSurface = standardPlacement;
        }
    }

    /// <summary>
    /// Gets a bounding box for a given ISM surface member, including its thickness: the box of its
    /// two faces, which lie along the boundary normal as IsmUtil.GetElevationRange places them.
    /// </summary>
    internal static void BoundingBoxForSurfaceMember(IIsmSurfaceMember surfaceMember, ref IIsmPoint3D minExtent, ref IIsmPoint3D maxExtent)
    {
        IIsmCurve3D boundary = surfaceMember.GetPlanarBoundary();
        IIsmPoint3D normal = GetCurveNormal(boundary);
        double thickness = GetSurfaceMemberThicknessOrDefault(surfaceMember, 0.0);
        double offset = GetSurfaceMemberOffsetOrDefault(surfaceMember, 0.0);
        // Share of the thickness between the top face and the placement surface; a member without
        // a placement is placed by its top.
        double fromTop = IsmUtil.GetPlacementOffsetFromTop(surfaceMember.PlacementSurface ?? IsmPlacementSurface.eTopSurface);

        IIsmPoint3D topMinExtent = null, topMaxExtent = null, bottomMinExtent = null, bottomMaxExtent = null;
        GetCurveExtents(OffsetCurve(boundary, normal, offset + fromTop * thickness), ref topMinExtent, ref topMaxExtent);
        GetCurveExtents(OffsetCurve(boundary, normal, offset - (1.0 - fromTop) * thickness), ref bottomMinExtent, ref bottomMaxExtent);
        MergeExtents(topMinExtent, topMaxExtent, bottomMinExtent, bottomMaxExtent, ref minExtent, ref maxExtent);
    }

    #region Import for analysis

    /// <summary>
    /// Members without a material get the first concrete of the working model, so that every
    /// member can be analysed. A model without concrete is left as it is.
    /// </summary>
    internal static void InitializeIsmMemberMatlsForAnalysis(ValueType modelData)
    {
        IIsmModel model = ((ManagedAppModelData)modelData).GetModel();
        IList<IIsmConcrete> concretes = model.GetConcretes();
        if (concretes.Count == 0)
        {
            return;
        }
        foreach (IIsmCurveMember curveMember in model.GetCurveMembers())
        {
            if (curveMember.Material == null)
            {
                curveMember.Material = concretes[0];
            }
        }
        foreach (IIsmSurfaceMember surfaceMember in model.GetSurfaceMembers())
        {
            if (surfaceMember.Material == null)
            {
                surfaceMember.Material = concretes[0];
            }
        }
    }

    /// <summary>
    /// Rebars without a material get the first rebar material of the working model. A model
    /// without rebar material is left as it is.
    /// </summary>
    internal static void InitializeIsmRebarMatlsForAnalysis(ValueType modelData)
    {
        IList<IIsmObject> objects = ((ManagedAppModelData)modelData).GetModel().GetObjects();
        IIsmRebarMaterial rebarMat = null;
        foreach (IIsmObject obj in objects)
        {
            rebarMat = obj as IIsmRebarMaterial;
            if (rebarMat != null)
            {
                break;
            }
        }
        if (rebarMat == null)
        {
            return;
        }
        foreach (IIsmObject obj in objects)
        {
            IIsmRebar rebar = obj as IIsmRebar;
            if (rebar != null && rebar.Material == null)
            {
                rebar.Material = rebarMat;
            }
        }
    }

    /// <summary>
    /// Members on no story are assigned to the story of the imported members.
    /// </summary>
    internal static void InitializeStoryAssignmentsForAnalysis(ValueType modelData)
    {
        ManagedAppModelData appModelData = (ManagedAppModelData)modelData;
        IIsmStory importStory = appModelData.GetImportStory();
        foreach (IIsmMember member in GetConceptMembers(modelData))
        {
            if (member.Story == null)
            {
                member.Story = importStory;
            }
        }
    }

    /// <summary>
    /// Perimeter beams, placed flush with a slab edge (top left or top right), become regular
    /// beams placed at their top center; the section keeps its place and the location moves.
    /// </summary>
    internal static void InitializeIsmPerimeterBeamToRegulars(ValueType modelData)
    {
        foreach (IIsmCurveMember beam in ((ManagedAppModelData)modelData).GetModel().GetCurveMembers())
        {
            if (!IsmUtil.IsBeam(beam))
            {
                continue;
            }
            IsmSectionPlacementPoint placement = GetCurvePlacementPointOrDefault(beam, IsmSectionPlacementPoint.TopCenter);
            if (placement == IsmSectionPlacementPoint.TopLeft || placement == IsmSectionPlacementPoint.TopRight)
            {
                SetPlacementPointKeepingMirror(beam, IsmSectionPlacementPoint.TopCenter);
            }
        }
    }

    /// <summary>
    /// Area surface rebars without a cover get the clear cover to the surface, in ISM units as
    /// CopyAreaSurfaceRebarProperties sets it.
    /// </summary>
    internal static void InitializeIsmRebarToSurfaceRebars(ValueType modelData)
    {
        foreach (IIsmAreaSurfaceRebar areaRebar in ((ManagedAppModelData)modelData).GetModel().GetAreaSurfaceRebars())
        {
            if (areaRebar.EndAndSideCover == null)
            {
                areaRebar.EndAndSideCover = ClearCoverToSurface() / 10.0;
            }
        }
    }

    #endregion
}
