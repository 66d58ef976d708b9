using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bentley.Structural.Ism.Api_4_0;
using Bentley.Structural.Concept;

internal partial class Module1
{
    /// <summary>
    /// Each of these readers returns the stored value when the repository has one, and the given
    /// default when it is unset.
    /// </summary>
    internal static bool GetSAxisRotationFixity(IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool bVal;

        if (curveMbr.SAxisRotationFixity2.HasValue)
        {
            bVal = curveMbr.SAxisRotationFixity2.Value;
        }
        else
        {
            bVal = defaultFixity;
        }
        return bVal;
    }

    internal static bool GetTAxisRotationFixity(IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool bVal;

        if (curveMbr.TAxisRotationFixity2.HasValue)
        {
            bVal = curveMbr.TAxisRotationFixity2.Value;
        }
        else
        {
            bVal = defaultFixity;
        }
        return bVal;
    }

    internal static bool GetRAxisTranslationFixity(IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool bVal;

        if (curveMbr.RAxisTranslationFixity2.HasValue)
        {
            bVal = curveMbr.RAxisTranslationFixity2.Value;
        }
        else
        {
            bVal = defaultFixity;
        }
        return bVal;
    }

    internal static bool GetSAxisTranslationFixity(IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool bVal;

        if (curveMbr.SAxisTranslationFixity2.HasValue)
        {
            bVal = curveMbr.SAxisTranslationFixity2.Value;
        }
        else
        {
            bVal = defaultFixity;
        }
        return bVal;
    }

    internal static bool GetTAxisTranslationFixity(IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool bVal;

        if (curveMbr.TAxisTranslationFixity2.HasValue)
        {
            bVal = curveMbr.TAxisTranslationFixity2.Value;
        }
        else
        {
            bVal = defaultFixity;
        }
        return bVal;
    }

    internal static double GetSectionArea(IIsmSectionProperties section, double defaultArea)
    {
        double dVal;

        if (section.Area.HasValue)
        {
            dVal = section.Area.Value;
        }
        else
        {
            dVal = defaultArea;
        }
        return dVal;
    }

    internal static double GetRebarWidth(IIsmLayerParallelRebar rebar, double defaultWidth)
    {
        double dVal;

        if (rebar.Width.HasValue)
        {
            dVal = rebar.Width.Value;
        }
        else
        {
            dVal = defaultWidth;
        }
        return dVal;
    }

    internal static double GetSurfaceRebarSpacing(IIsmSurfaceRebar rebar, double defaultSpacing)
    {
        double dVal;

        if (rebar.BarSpacing.HasValue)
        {
            dVal = rebar.BarSpacing.Value;
        }
        else
        {
            dVal = defaultSpacing;
        }
        return dVal;
    }

    internal static bool GetUseProjectedScale(IIsmForceMemberLoad load, bool defaultUse)
    {
        bool bVal;

        if (load.UseProjectedScale.HasValue)
        {
            bVal = load.UseProjectedScale.Value;
        }
        else
        {
            bVal = defaultUse;
        }
        return bVal;
    }

    internal static unsafe void ProcessBackendPriorityArea(ABackendPriorityAreaComparator* comparator)
    {
        SortWithNativeComparator((AComparator*)comparator);
    }

    internal static bool CheckIsmInstalled() => IsmEntryPoint.IsIsmInstalled();

    internal static void ResetIsmState()
    {
        ResetIsmSessionFlags();
    }

    internal static bool QueryIsmStatus() => IsIsmSessionActive();

    internal static void SetExportBalanceLoading(bool exportBalanceLoading)
    {
        StoreExportBalanceLoading(exportBalanceLoading);
    }

    internal static bool QueryExportOption() => GetExportBalanceLoading();

    internal static void SetExportSupportMembers(bool exportSupportMembers)
    {
        StoreExportSupportMembers(exportSupportMembers);
    }

    /// <summary>
    /// The application name is set only once per process, guarded by IsmApplicationNameSet; the API
    /// units are reset to meters, newtons, kilograms, degrees and kelvin on every call.
    /// </summary>
    internal static void InitializeApiUnits()
    {
        IIsmApi ismApi = IsmApi.GetApi();

        if (!IsmApplicationNameSet)
        {
            ismApi.SetApplicationName(dmi());
            IsmApplicationNameSet = true;
        }

        ismApi.SetApiUnits(IsmLengthUnit.IsmLengthUnitMeters,
            IsmForceUnit.IsmForceUnitNewtons,
            IsmMassUnit.IsmMassUnitKilograms,
            IsmAngleUnit.IsmAngleUnitDegrees,
            IsmTemperatureUnit.IsmTemperatureUnitKelvin);
    }

    internal static void StartIsmSession(bool isAutomatedTest, bool useIsmChangeUI)
    {
        BeginIsmSession(isAutomatedTest, useIsmChangeUI);
    }

    internal static void StartIsmChangeUiSession(bool isAutomatedTest, bool useIsmChangeUI)
    {
        BeginIsmChangeUiSession(isAutomatedTest, useIsmChangeUI);
    }

    internal static void ShutdownIsmSession()
    {
        EndIsmSession();
    }

    internal static void DisposeIsmSession()
    {
        ClearIsmSession();
    }

    internal static void InitializeApiUnitsForStartup()
    {
        IIsmApi ismApi = IsmApi.GetApi();

        if (!IsmApplicationNameSet)
        {
            ismApi.SetApplicationName(dmi());
            IsmApplicationNameSet = true;
        }

        ismApi.SetApiUnits(IsmLengthUnit.IsmLengthUnitMeters,
            IsmForceUnit.IsmForceUnitNewtons,
            IsmMassUnit.IsmMassUnitKilograms,
            IsmAngleUnit.IsmAngleUnitDegrees,
            IsmTemperatureUnit.IsmTemperatureUnitKelvin);
    }

    /// <summary>
    /// The background startup runs only while the application name has not yet been set through the
    /// API.
    /// </summary>
    internal static void StartIsmInBackground()
    {
        if (!IsmApplicationNameSet)
        {
            IsmEntryPoint.BackgroundStartup(dmi());
        }
    }

    /// <summary>
    /// The checks run in order, so when UsesOfficeUnits() holds, office units win even if
    /// UsesMetricDecimalUnits() also holds. SI is used when neither holds.
    /// </summary>
    internal static void ApplyUserUnits(IIsmApi ismApi)
    {
        if (UsesOfficeUnits())
        {
            ismApi.SetUserUnits(IsmUserUnits.IsmUserUnitsOffice);
        }
        else if (UsesMetricDecimalUnits())
        {
            ismApi.SetUserUnits(IsmUserUnits.IsmUserUnitsMetricDecimal);
        }
        else
        {
            ismApi.SetUserUnits(IsmUserUnits.IsmUserUnitsSI);
        }
    }

    /// <summary>
    /// Returns the objects that are not curve members; beams and columns are turned into layout
    /// lines on the spot, and other curve members are dropped.
    /// </summary>
    internal static IList<IIsmObject> FilterModifiedObjects(ValueType appModelData, IList<IIsmObject> modifiedObjects, Dictionary<IIsmObject, bool> curveMbrsUsedBySections)
    {
        List<IIsmObject> ismObjs = new List<IIsmObject>();
        foreach (IIsmObject ismObj in modifiedObjects)
        {
            // Don't need to make a layout line for any mbr that is shared with the same section as another member.
            if (ismObj.IsmType == IsmObjectType.IsmObjectTypeCurveMember)
            {
                IIsmCurveMember curveMbr = CastToCurveMember(ismObj);

                if (IsmUtil.IsBeam(curveMbr))
                {
                    CreateBeamLayoutLine(appModelData, curveMbr);
                    // Removing the member means the later pass over section users does not build a
                    // second layout line from it.
                    curveMbrsUsedBySections.Remove(curveMbr); // single member will be used to create layout line for all sections with that type
                }
                else if (IsmUtil.IsColumn(curveMbr))
                {
                    CreateColumnLayoutLine(appModelData, curveMbr);
                    curveMbrsUsedBySections.Remove(curveMbr); // single member will be used to create layout line for all sections with that type
                }
            }
            else
            {
                // This object is not a curve member and does not affect our members. Keep it for later.
                ismObjs.Add(ismObj);
            }
        }

        return ismObjs;
    }

    /// <summary>
    /// Replaces objectList with a copy that has no section objects; each removed section first
    /// marks its curve members in curveMbrsUsedBySections.
    /// </summary>
    internal static void RemoveSectionObjects(ref IList<IIsmObject> objectList, Dictionary<IIsmObject, bool> curveMbrsUsedBySections)
    {
        List<IIsmObject> ismObjs = new List<IIsmObject>();
        // get all curve members used by sections that were modified
        foreach (var ismObj in objectList)
        {
            if (ismObj.IsmType == IsmObjectType.IsmObjectTypeConstantSection ||
                ismObj.IsmType == IsmObjectType.IsmObjectTypeVaryingSection ||
                ismObj.IsmType == IsmObjectType.IsmObjectTypeBuiltUpSectionComponent ||
                ismObj.IsmType == IsmObjectType.IsmObjectTypeCircularSegmentCutSectionCut ||
                ismObj.IsmType == IsmObjectType.IsmObjectTypeLinearCutSectionCut
            )
            {
                // get section
                MarkCurveMembersUsingSection(CastToSection(ismObj), curveMbrsUsedBySections);
            }
            else
            {
                ismObjs.Add(ismObj);
            }
        }
        objectList = ismObjs;
    }

    // Find all curve members that are associated with a given section
    internal static void MarkCurveMembersUsingSection(IIsmSection section, Dictionary<IIsmObject, bool> curveMbrsUsedBySections)
    {
        // Direct usage
        foreach (IIsmCurveMember cm in section.UsedByCurveMembers)
        {
            curveMbrsUsedBySections[cm] = true;
        }
        var cSection = TryGetConstantSection(section);
        // Only constant sections can be used by built-up components and varying segments, so other
        // section kinds stop after direct usage.
        if (cSection != null) // make sure it is a constant section
        {
            // Built up section usage
            foreach (IIsmBuiltUpSectionComponent builtUpSection in cSection.UsedByBuiltUpSectionComponents)
            {
                MarkCurveMembersUsingSection(builtUpSection.BuiltUpSection, curveMbrsUsedBySections);
            }

            // Varying section usage
            foreach (IIsmVaryingSectionSegment varSectionAtStart in cSection.UsedByVaryingSectionSegmentsAtStart)
            {
                MarkCurveMembersUsingSection(varSectionAtStart.VaryingSection, curveMbrsUsedBySections);
            }
            foreach (IIsmVaryingSectionSegment varSectionAtEnd in cSection.UsedByVaryingSectionSegmentsAtEnd)
            {
                MarkCurveMembersUsingSection(varSectionAtEnd.VaryingSection, curveMbrsUsedBySections);
            }
        }
    }

    internal static unsafe void ShowNewRepositoryDialog(NewIsmRepositoryDialog* dialog)
    {
        ShowDialog((QDialog*)dialog);
    }

    /// <summary>
    /// Nests each inner exception inside its parent's start and end markers, with the label growing
    /// at each level. Example: label "A" gives an inner block labelled " A InnerException".
    /// </summary>
    internal static string FormatExceptionReport(Exception exception, string label)
    {

        // A null label becomes empty so the header and footer still format.
        if (label == null)
        {
            label = "";
        }

        StringBuilder builder = new StringBuilder();

        // recursive call to handle any inner exceptions
        builder.Append(String.Format("*** Start of Exception {0} *********************************\n", label));
        builder.Append(exception.ToString());
        builder.Append("\n");
        if (exception.InnerException != null)
        {
            builder.Append(FormatExceptionReport(exception.InnerException, String.Format(" {0} InnerException", label)));
            builder.Append("\n");
        }
        builder.Append(String.Format("*** End of Exception {0} *********************************\n", label));

        return builder.ToString();
    }

    /// <summary>
    /// Returns the story of the first member, or null when there are no members; the loop keeps
    /// going but never changes the value once it is set.
    /// </summary>
    internal static IIsmStory GetCommonStory(ValueType modelData)
    {
        // Gather a list of all the members
        IList<IIsmMember> ismMembers = GetConceptMembers(modelData);
        IIsmStory modelStory = null;
        foreach (IIsmMember mbr in ismMembers)
        {
            // save off the first story we find
            if (modelStory == null)
            {
                // If the first member has a null story, a later member's story can take its place.
                modelStory = mbr.Story;
            }
        }

        return modelStory;
    }

    /// <summary>
    /// Builds the list of transverse rebar ids, one slot per area per region, padded with nulls or
    /// cut to fit. Example: numLegs 4 and numRegions 3 give 3 areas and 9 slots; numLegs 0 or 1
    /// gives 1 area, so 3 slots.
    /// </summary>
    internal static unsafe IList<string> BuildTransverseRebarNames(AppObjectHandle* cptTransRebar, int numRegions, int numLegs)
    {
        // numLegs == 0: rectilinear only.
        // numLegs > 0: at least one non-rectilinear region.
        // It is not meaningful to have one area of the model be rectilinear and
        // another area be a hoop region with numLegs > 0
        int numAreas = (numLegs > 1) ? numLegs - 1 : 1; // either rectilinear or # of legs
        int maxBarIdSlots = numAreas * numRegions;

        IList<string> barIds = GetBarIds(cptTransRebar);
        // New slots stay null so the caller can tell which regions still need an id.
        while (barIds.Count < maxBarIdSlots)
        {
            barIds.Add(null);
        }
        // clear keys for regions that no longer exist
        while (barIds.Count > maxBarIdSlots)
        {
            barIds.RemoveAt(barIds.Count - 1);
        }
        return barIds;
    }

    /// <summary>
    /// Spacing is stored as given, so stirrupSpacingMM must already be in the units the API
    /// expects.
    /// </summary>
    internal static unsafe void ConfigurePerpendicularRebar(IIsmPerpendicularRebar ismPerpRebar, IIsmCurve3D layoutPath, IIsmPoint3D S, IIsmPoint3D T, double stirrupSpacingMM, AppObjectHandle* cptTransRebar, ValueType modelData)
    {
        ismPerpRebar.SetSAxisTAxis(S, T);
        ismPerpRebar.LayoutPath = layoutPath;

        ismPerpRebar.Spacing = stirrupSpacingMM;

        ismPerpRebar.Material = GetTransverseRebarMaterial(modelData, cptTransRebar);
    }

    internal static IIsmOpenUTieRebar CreateOpenUTieRebar(string rebarId, IList<IIsmSpanningMember> members)
    {
        // members must hold at least one entry, since the rebar is created on members[0].
        IIsmOpenUTieRebar rebar = members[0].AddOpenUTieRebar(rebarId);
        AddSpanningMembersToRebar(rebar, members);
        // A null rebarId is passed through to CopyRebarProperties as false for generateIds.
        bool generateIds = rebarId != null;
        CopyRebarProperties(rebar, generateIds);
        rebar.StartHook = IsmRebarHook.IsmRebarHookStandard135;
        rebar.EndHook = IsmRebarHook.IsmRebarHookStandard135;
        return rebar;
    }

    internal static IIsmRectangleTieRebar CreateRectangleTieRebar(string rebarId, IList<IIsmSpanningMember> members)
    {
        IIsmRectangleTieRebar rebar = members[0].AddRectangleTieRebar(rebarId);
        AddSpanningMembersToRebar(rebar, members);
        bool generateIds = rebarId != null;
        CopyRebarProperties(rebar, generateIds);
        rebar.StartHook = IsmRebarHook.IsmRebarHookStandard135;
        rebar.EndHook = IsmRebarHook.IsmRebarHookStandard135;
        return rebar;
    }

    internal static IIsmStraightPerpendicularRebar CreateStraightPerpendicularRebar(string rebarId, IList<IIsmSpanningMember> members)
    {
        IIsmStraightPerpendicularRebar rebar = members[0].AddStraightPerpendicularRebar(rebarId);
        AddSpanningMembersToRebar(rebar, members);
        bool generateIds = rebarId != null;
        CopyRebarProperties(rebar, generateIds);
        rebar.StartHook = IsmRebarHook.IsmRebarHookStandard135;
        rebar.EndHook = IsmRebarHook.IsmRebarHookStandard135;
        return rebar;
    }

    /// <summary>
    /// The first member is skipped because it is the one the rebar was created on, so adding it
    /// again would list it twice.
    /// </summary>
    internal static void AddSpanningMembersToRebar(IIsmRebar rebar, IList<IIsmSpanningMember> members)
    {
        bool first = true;
        foreach (IIsmSpanningMember member in members)
        {
            if (first)
            {
                first = false;
            }
            else
            {
                // With either the rectilinear straight stirrup or the 3D stirrup use including the column, we need to include all 
                // the support members to get the full stirrup.
                rebar.AddMember(member);
            }
        }
    }

    internal static void InitializeCurveMember(IIsmCurveMember ismCurveMbr, bool ismObjExists)
    {
        ismCurveMbr.SystemKind = IsmCurveMemberSystemKind.IsmCurveMemberSystemKindGeneric;
        ismCurveMbr.MirrorShapeAboutYAxis = false;
        // Defaults are written first and the shadow values copied after, so values kept from an
        // earlier synchronization override the defaults.
        if (ismObjExists)
        {
            // We need to bring over any new attributes while preserving any attributes that may already exist on this object
            // from a previous synchronization.
            ismCurveMbr.CopyShadowProperty("Name");
            ismCurveMbr.CopyCompatibleShadowSystemKind();
            ismCurveMbr.CopyShadowProperty("Orientation");
        }
    }

    internal static void InitializeSurfaceMember(IIsmSurfaceMember ismSurfMbr, bool ismObjExists)
    {
        ismSurfMbr.SystemKind = IsmSurfaceMemberSystemKind.IsmSurfaceMemberSystemKindGeneric;
        if (ismObjExists)
        {
            // We need to bring over any new attributes while preserving any attributes that may already exist on this object
            // from a previous synchronization.
            ismSurfMbr.CopyShadowProperty("Name");
            ismSurfMbr.CopyCompatibleShadowSystemKind();
            ismSurfMbr.CopyShadowProperty("RAxisOrientation");
        }
    }

    internal static void InitializeBeamMember(IIsmCurveMember ismBeam, bool ismObjExists)
    {
        InitializeCurveMember(ismBeam, ismObjExists);

        // Use and PlacementPoint are set after InitializeCurveMember, so these beam values replace
        // anything it copied.
        ismBeam.Use = IsmCurveMemberUse.IsmCurveMemberUseBeam;
        // A beam is placed at top center; an existing placement point from an earlier
        // synchronization replaces it below.
        ismBeam.PlacementPoint = IsmSectionPlacementPoint.IsmTopCenter;
        if (ismObjExists)
        {
            // We need to bring over any new attributes while preserving any attributes that may already exist on this object
            // from a previous synchronization.
            ismBeam.CopyShadowProperty("PlacementPoint");
        }

        // The default load resistance is written on every call and only replaced by the shadow
        // value when the object already exists.
        const string LoadResistance = "LoadResistance";
        ismBeam.SetProperty(LoadResistance, IsmLoadResistance.IsmLoadResistanceDimension);
        if (ismObjExists)
        {
            ismBeam.CopyShadowProperty(LoadResistance);
        }
    }

    internal static void InitializeColumnMember(IIsmCurveMember ismColumn, bool ismObjExists)
    {
        InitializeCurveMember(ismColumn, ismObjExists);

        ismColumn.Use = IsmCurveMemberUse.IsmCurveMemberUseColumn;
        // A column is placed at middle center, unlike the top center used for beams.
        ismColumn.PlacementPoint = IsmSectionPlacementPoint.IsmMiddleCenter;
        if (ismObjExists)
        {
            // We need to bring over any new attributes while preserving any attributes that may already exist on this object
            // from a previous synchronization.
            ismColumn.CopyShadowProperty("PlacementPoint");
        }

        const string LoadResistance = "LoadResistance";
        ismColumn.SetProperty(LoadResistance, IsmLoadResistance.IsmLoadResistanceDimension);
        if (ismObjExists)
        {
            ismColumn.CopyShadowProperty(LoadResistance);
        }
    }

    internal static void InitializeFoundationSurface(IIsmSurfaceMember ismSurfaceMember, bool ismObjExists)
    {
        // The region defaults are set before the member defaults, and each step copies its own
        // shadow properties when the object already exists.
        InitializeSurfaceMemberRegion(ismSurfaceMember, ismObjExists);
        InitializeSurfaceMember(ismSurfaceMember, ismObjExists);

        ismSurfaceMember.Use = IsFoundationMat() ? IsmSurfaceMemberUse.IsmSurfaceMemberUseMat : IsmSurfaceMemberUse.IsmSurfaceMemberUseFooting;

        // The shadow Use is copied only when CopiesFoundationUse() holds; a copied value that counts as
        // a footing is then set back to the plain footing use.
        if (ismObjExists && CopiesFoundationUse())
        {
            ismSurfaceMember.CopyShadowProperty("Use");

            if (IsmUtil.IsFooting(ismSurfaceMember))
            {
                ismSurfaceMember.Use = IsmSurfaceMemberUse.IsmSurfaceMemberUseFooting;
            }
        }

        const string LoadResistance = "LoadResistance";
        ismSurfaceMember.SetProperty(LoadResistance, IsmLoadResistance.IsmLoadResistanceArea);
        if (ismObjExists)
        {
            ismSurfaceMember.CopyShadowProperty(LoadResistance);
        }
    }

    internal static void InitializeSurfaceMemberRegion(IIsmObject ismObject, bool ismObjExists)
    {
        IIsmSurfaceMemberRegion ismSurfaceMbrRegion = GetSurfaceMemberRegion(ismObject);
        ismSurfaceMbrRegion.PlacementSurface = IsmPlacementSurface.IsmPlacementSurfaceFreeFace;
        ismSurfaceMbrRegion.BendingBehavior = IsmSurfaceMemberBendingBehavior.IsmSurfaceMemberBendingBehaviorAxial;
        if (ismObjExists)
        {
            // We need to bring over any new attributes while preserving any attributes that may already exist on this object
            // from a previous synchronization.
            ismObject.CopyShadowProperty("PlacementSurface");
            ismObject.CopyShadowProperty("BendingBehavior");
            ismObject.CopyShadowProperty("Location");
        }
    }

    internal static void InitializeWallMember(IIsmSurfaceMember ismWall, bool ismObjExists)
    {
        InitializeSurfaceMember(ismWall, ismObjExists);

        ismWall.Use = IsmSurfaceMemberUse.IsmSurfaceMemberUseWall;
        ismWall.PlacementSurface = IsmPlacementSurface.IsmPlacementSurfaceMiddle;
        if (ismObjExists)
        {
            // We need to bring over any new attributes while preserving any attributes that may already exist on this object
            // from a previous synchronization.
            ismWall.CopyShadowProperty("PlacementSurface");
        }

        const string LoadResistance = "LoadResistance";
        ismWall.SetProperty(LoadResistance, IsmLoadResistance.IsmLoadResistanceDimension);
        if (ismObjExists)
        {
            ismWall.CopyShadowProperty(LoadResistance);
        }
    }

    /// <summary>
    /// Point loads start with projected scale off; only the name is taken from an existing object,
    /// so an earlier UseProjectedScale is not kept.
    /// </summary>
    internal static void InitializePointForceLoad(IIsmPointForceMemberLoad ismPointLoad, bool ismObjExists)
    {
        ismPointLoad.UseProjectedScale = false;
        if (ismObjExists)
        {
            ismPointLoad.CopyShadowProperty("Name");
        }
    }
}
