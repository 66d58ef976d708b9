/*
 * Helpers that connect native model data (pointers, handles and point records) with the ISM API.
 * Some methods give ISM objects their default values and, for objects that already exist, call
 * CopyShadowProperty on the relevant properties. The HasSame* methods build a temporary ISM object
 * from native data, compare it with an existing one and then remove it from the model. The
 * remaining methods group perpendicular rebars, work out story split offsets and build or move
 * geometry. Millimetre values are divided by 10 before they go into ISM, and ISM elevations are
 * multiplied by 10 to give millimetres.
 */
using Bentley.Structural.Concept;
using Bentley.Structural.Ism.Api_4_0;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

// Utilities that make use of Ism Api functionality.

internal partial class Module1
{
   /// <summary>
   /// The three native imports are used in a chain: GetPoint2D takes a point record and returns its
   /// 2D point, and GetPointX or GetPointY then reads one coordinate. Every pointer passed in must
   /// be valid for the whole call.
   /// </summary>
   [DllImport(LoadStagesDll, CallingConvention = CallingConvention.Cdecl)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe double GetPointX(APoint2D* point);

   [DllImport(LoadStagesDll, CallingConvention = CallingConvention.Cdecl)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe double GetPointY(APoint2D* point);

   [DllImport(LoadStagesDll, CallingConvention = CallingConvention.Cdecl)]
   [SuppressUnmanagedCodeSecurity]
   internal static extern unsafe APoint2D* GetPoint2D(PointRecord* record);

    /// <summary>
    /// Initialize properties of IIsmSurfaceForceMemberLoad.UseProjectedScale to false, clear the
    /// IIsmPoint3D proxies and, if the object exists, copy shadow properties of the Name,
    /// the physical property (Location) and the IIsmPoint3D proxies
    /// (ReferencePoint0, ReferencePoint1, ReferencePoint2).
    /// </summary>
    /// <param name="ismSurfaceLoad"></param>
    /// <param name="ismObjExists"></param>
   internal static void CopySurfaceLoadProperties(IIsmSurfaceForceMemberLoad ismSurfaceLoad,
                                            bool ismObjExists)
   {
      // Each default is assigned before any CopyShadowProperty call for an existing object, so the
      // shadow copies are always requested after the new values are in place.
      ismSurfaceLoad.UseProjectedScale = false;

      if (ismObjExists)
         ismSurfaceLoad.CopyShadowProperty("Name");

      // The reference points are cleared for both new and existing loads. Only an existing load
      // then gets the shadow copy calls for them.
      ismSurfaceLoad.ReferencePoint0 = null;
      ismSurfaceLoad.ReferencePoint1 = null;
      ismSurfaceLoad.ReferencePoint2 = null;

      if (ismObjExists)
      {
         ismSurfaceLoad.CopyShadowProperty("Location");
         ismSurfaceLoad.CopyShadowProperty("ReferencePoint0");
         ismSurfaceLoad.CopyShadowProperty("ReferencePoint1");
         ismSurfaceLoad.CopyShadowProperty("ReferencePoint2");
      }
   }

   /// <summary>
   /// Initialize area surface rebars, copying their shadow properties if the object exists.
   /// </summary>
   /// <param name="ismAreaRebar"></param>
   /// <param name="ismObjExists"></param>
   internal static void CopyAreaSurfaceRebarProperties(IIsmAreaSurfaceRebar ismAreaRebar,
                                               bool ismObjExists)
   {
      // The generic rebar defaults and their shadow copies run first. The hook directions are
      // copied only for existing rebars and are never assigned here.
      CopyRebarProperties(ismAreaRebar, ismObjExists);
      if (ismObjExists)
      {
         ismAreaRebar.CopyShadowProperty("StartHookDirection");
         ismAreaRebar.CopyShadowProperty("EndHookDirection");
      }

      ismAreaRebar.ConsiderMemberOpenings = true;
      // The cover uses the same divide-by-10 scaling as the geometry, so a cover of 25 becomes
      // 2.5.
      ismAreaRebar.EndAndSideCover = ClearCoverToSurface() / 10.0;
      if (ismObjExists)
      {
         ismAreaRebar.CopyShadowProperty("ConsiderMemberOpenings");
         ismAreaRebar.CopyShadowProperty("EndAndSideCover");
      }
   }

   /// <summary>
   /// Use is always reset to Main. StartHook and EndHook are never assigned here; for existing
   /// rebars they only get shadow copy calls.
   /// </summary>
   internal static void CopyRebarProperties(IIsmRebar ismRebar, bool ismObjExists)
   {
      ismRebar.Use = IsmRebarUse.Main;
      if (ismObjExists)
      {
         ismRebar.CopyShadowProperty("Use");
         ismRebar.CopyShadowProperty("StartHook");
         ismRebar.CopyShadowProperty("EndHook");
      }
   }

   /// <summary>
   /// Runs five initialisers in this fixed order, each on the same boxed modelData.
   /// </summary>
   internal static void ImportModelData(ValueType modelData)
   {
      InitializeIsmMemberMatlsForAnalysis(modelData);
      InitializeIsmRebarMatlsForAnalysis(modelData);
      InitializeStoryAssignmentsForAnalysis(modelData);
      InitializeIsmPerimeterBeamToRegulars(modelData);
      InitializeIsmRebarToSurfaceRebars(modelData);
   }

   /// <summary>
   /// Creates a new ISM object populated with the Dgn values, compares it with the
   /// existing ISM object, and removes the new object again.
   /// Returns true if the two objects have the same property values; otherwise, false.
   /// </summary>
   internal static unsafe bool HasSameConcreteProperties(IIsmConcrete ismConcrete, AppObjectHandle* cptConcrete, IIsmModel ismModel)
   {
      // The temporary concrete is added to the model with AddConcrete(null) and filled from the
      // native handle. After the comparison it is removed, whatever the result.
      bool modified = false;
      IIsmConcrete newIsmConcrete = ismModel.AddConcrete(null);
      PopulateIsmConcrete(cptConcrete, newIsmConcrete);

      // A property is compared only when the existing object has a value for it, so a null
      // property on the existing concrete counts as matching. Strengths, Poisson's ratio and unit
      // masses use a tolerance argument of 0.01, and the two elastic moduli use 0.04.
      if ((ismConcrete.CompressiveStrength != null &&
         !AreNullableDoublesClose(ismConcrete.CompressiveStrength, newIsmConcrete.CompressiveStrength, 0.01)) ||
         (ismConcrete.CompressiveStrengthTest != null &&
         !AreCompressiveStrengthTestsEqual(ismConcrete.CompressiveStrengthTest, newIsmConcrete.CompressiveStrengthTest)) ||
         (ismConcrete.ElasticModulusCalc != null &&
         !ArePropertyCalcsEqual(ismConcrete.ElasticModulusCalc, newIsmConcrete.ElasticModulusCalc)) ||
         (ismConcrete.FirstLoadCompressiveStrength != null &&
         !AreNullableDoublesClose(ismConcrete.FirstLoadCompressiveStrength, newIsmConcrete.FirstLoadCompressiveStrength, 0.01)) ||
         (ismConcrete.FirstLoadSpecifiedElasticModulus != null &&
         !AreNullableDoublesClose(ismConcrete.FirstLoadSpecifiedElasticModulus, newIsmConcrete.FirstLoadSpecifiedElasticModulus, 0.04)) ||
         (ismConcrete.PoissonsRatio != null &&
         !AreNullableDoublesClose(ismConcrete.PoissonsRatio, newIsmConcrete.PoissonsRatio, 0.01)) ||
         (ismConcrete.SpecifiedElasticModulus != null &&
         !AreNullableDoublesClose(ismConcrete.SpecifiedElasticModulus, newIsmConcrete.SpecifiedElasticModulus, 0.04)) ||
         (ismConcrete.UnitMass != null &&
         !AreNullableDoublesClose(ismConcrete.UnitMass, newIsmConcrete.UnitMass, 0.01)) ||
         (ismConcrete.UnitMassForLoads != null &&
         !AreNullableDoublesClose(ismConcrete.UnitMassForLoads, newIsmConcrete.UnitMassForLoads, 0.01)))
      {
         modified = true;
      }

      newIsmConcrete.RemoveFromModel();

      return !modified;
   }

   internal static unsafe bool HasSameRebarMaterial(IIsmRebarMaterial ismRebarMat, AppObjectHandle* cptRebarMat,
                                          IIsmModel ismModel)
   {
      bool modified = false;
      // PopulateIsmRebarMaterial returns an object that is already in the model, which is why it
      // is removed again once the comparison is done.
      IIsmRebarMaterial newIsmRebarMat = PopulateIsmRebarMaterial(cptRebarMat, ismModel);

      if ((ismRebarMat.Area != null &&
         !AreNullableDoublesClose(ismRebarMat.Area, newIsmRebarMat.Area, 0.01)) ||
         (ismRebarMat.Coating != null &&
         !AreRebarCoatingsEqual(ismRebarMat.Coating, newIsmRebarMat.Coating)) ||
         (ismRebarMat.YieldStress != null &&
         !AreNullableDoublesClose(ismRebarMat.YieldStress, newIsmRebarMat.YieldStress, 0.01)))
      {
         modified = true;
      }

      newIsmRebarMat.RemoveFromModel();

      return !modified;
   }

   internal static unsafe bool HasSameLoadCase(IIsmLoadCase ismLoadCase, AppObjectHandle* cptLoading, ValueType modelData)
   {
      // If no load case can be built, the method reports a difference. There is then no temporary
      // object to remove.
      IIsmLoadCase newIsmLoadCase = PopulateIsmLoadCase(cptLoading, null, modelData);
      if (newIsmLoadCase == null)
      {
         return false;
      }
      bool modified = false;
      // Load cause, analysis kind and the self-weight flag are compared only when the existing
      // case sets them.
      if ((ismLoadCase.LoadCause != null && !AreLoadCausesEqual(ismLoadCase.LoadCause, newIsmLoadCase.LoadCause)) ||
         (ismLoadCase.AnalysisKind != null && !AreAnalysisKindsEqual(ismLoadCase.AnalysisKind, newIsmLoadCase.AnalysisKind)) ||
         (ismLoadCase.IncludesSelfWeightLoads != null && 
         !AreNullableBoolsEqual(ismLoadCase.IncludesSelfWeightLoads, newIsmLoadCase.IncludesSelfWeightLoads)))
      {
         modified = true;

      }
      newIsmLoadCase.RemoveFromModel();
      return !modified;
   }

   internal static void CollectPerpendicularRebars(ref IList<PerpendicularRebarCluster> perpRebarClusters,
      ref IList<IIsmStraightPerpendicularRebar> unmatchedStraightRebar, IIsmModel model)
   {
      // Both ref lists are replaced with new lists, so anything the caller passed in is discarded.
      // Each rectangle tie and each open U tie starts its own cluster, rectangle ties first.
      perpRebarClusters = new List<PerpendicularRebarCluster>();
      foreach (IIsmRectangleTieRebar rectTieRebar in model.GetRectangleTieRebars())
      {
         perpRebarClusters.Add(new PerpendicularRebarCluster(rectTieRebar));
      }
      foreach (IIsmOpenUTieRebar uTieRebar in model.GetOpenUTieRebars())
      {
         perpRebarClusters.Add(new PerpendicularRebarCluster(uTieRebar));
      }

      unmatchedStraightRebar = new List<IIsmStraightPerpendicularRebar>();

      foreach (IIsmStraightPerpendicularRebar straightRebar in
         model.GetStraightPerpendicularRebars())
      {
         // Every straight perpendicular rebar is given the full cluster list and the unmatched
         // list. It is checked only after all clusters exist, so it can be matched to any of them.
         MatchStraightRebarToCluster(straightRebar, perpRebarClusters, unmatchedStraightRebar);
      }
   }

   internal static double GetStoryElevationMm(IIsmStory ismStory)
   {
      double? referenceElevation = ismStory.ReferenceElevation;
      // A story without a reference elevation falls back to DefaultReferenceElevation. A value of
      // 300 gives 3000 mm.
      double elevation = referenceElevation.HasValue ? referenceElevation.Value : DefaultReferenceElevation;
      return elevation * 10.0;
   }

   internal static unsafe void ComputeStorySplitOffsets(double mmStartElev, double mmEndElev,
      IIsmStory startEndsOnStory, IIsmStory endEndsOnStory, IIsmStory importStory, Range mmImportStoryRange,
      IIsmStory belowStory, Range mmBelowStoryRange, IIsmStory aboveStory, Range mmAboveStoryRange,
      double* mmHeightBelow, double* mmHeightAbove, double* mmTocToSplitOffset)
   {
      // Top and bottom are ordered by value, so the rest of the method does not depend on which
      // end the member was drawn from.
      double mmTop, mmBottom;
      if (mmStartElev < mmEndElev)
      {
         mmTop = mmEndElev;
         mmBottom = mmStartElev;
      }
      else
      {
         mmTop = mmStartElev;
         mmBottom = mmEndElev;
      }

      double mmSplitElev, mmBelowElev, mmAboveElev;
      // This case is tested first, so a member whose start and end both lie on the import story
      // splits at its top. Here the height above is zero.
      if (endEndsOnStory == importStory)
      {
         mmSplitElev = mmTop;
         mmAboveElev = mmTop;
         if (belowStory != null && startEndsOnStory != belowStory)
            mmBelowElev = mmBelowStoryRange.MidPoint;
         else
            mmBelowElev = mmBottom;
      }
      else if (startEndsOnStory == importStory)
      {
         mmSplitElev = mmBottom;
         mmBelowElev = mmBottom;
         if (aboveStory != null && endEndsOnStory != aboveStory)
            mmAboveElev = mmAboveStoryRange.MidPoint;
         else
            mmAboveElev = mmTop;
      }
      else
      {
         // Otherwise the split is at the import story's MidPoint. On each side, the member's own
         // end is used when that neighbour story is missing or the member already ends on it; in
         // every other case the neighbour's MidPoint is used.
         mmSplitElev = mmImportStoryRange.MidPoint;
         if (startEndsOnStory != belowStory && belowStory != null)
            mmBelowElev = mmBelowStoryRange.MidPoint;
         else
            mmBelowElev = mmBottom;
         if (endEndsOnStory != aboveStory && aboveStory != null)
            mmAboveElev = mmAboveStoryRange.MidPoint;
         else
            mmAboveElev = mmTop;
      }

      *mmTocToSplitOffset = mmImportStoryRange.Max - mmSplitElev;
      *mmHeightAbove = mmAboveElev - mmSplitElev;
      *mmHeightBelow = mmSplitElev - mmBelowElev;
   }

   internal static IIsmCurve3D TransformBoundaryForPlacement(IIsmCurve3D oldBoundary, double thickness,
      IsmPlacementSurface oldPlacement, double oldOffset, IsmPlacementSurface newPlacement, double newOffset)
   {
      // The offset is applied along this normal, so its sign follows whatever direction
      // GetCurveNormal returns.
      IIsmPoint3D normal = GetCurveNormal(oldBoundary);

      double oldFraction;
      switch (oldPlacement)
      {
         case IsmPlacementSurface.Top:
            oldFraction = 1.0;
            break;
         case IsmPlacementSurface.Middle:
            oldFraction = 0.5;
            break;
         case IsmPlacementSurface.Bottom:
            oldFraction = 0.0;
            break;
         // An unexpected placement asserts in debug builds and is treated as Bottom in release
         // builds.
         default:
            Debug.Assert(false);
            oldFraction = 0.0;
            break;
      }

      double newFraction;
      switch (newPlacement)
      {
         case IsmPlacementSurface.Top:
            newFraction = 1.0;
            break;
         case IsmPlacementSurface.Middle:
            newFraction = 0.5;
            break;
         case IsmPlacementSurface.Bottom:
            newFraction = 0.0;
            break;
         default:
            Debug.Assert(false);
            newFraction = 0.0;
            break;
      }

      // The distance is (oldFraction - newFraction) * thickness plus the change in offset. Moving
      // a 20-thick boundary from Top to Middle with equal offsets shifts it by 10.
      return OffsetCurve(oldBoundary, normal, (oldFraction - newFraction) * thickness + (newOffset - oldOffset));
   }

   internal static unsafe IIsmCurve3D BuildMomentWallPolyline(NativePoint* momWallEnd0, NativePoint* momWallEnd1,
      double momWallBelowElev, double momWallAboveElev)
   {
      IIsmApi api = IsmApi.GetApi();
      // The corners run end0 bottom, end0 top, end1 top, end1 bottom. Together they form a
      // vertical rectangle between the two wall ends.
      IIsmPoint3D[] corners = new IIsmPoint3D[4];
      double bottomElev = momWallBelowElev / 10.0;
      // Each NativePoint is read through the point record imports, and x, y and the elevations are
      // all divided by 10.
      corners[0] = api.GeometryApi.NewPoint3D(GetPointX(GetPoint2D((PointRecord*)momWallEnd0)) / 10.0,
                                              GetPointY(GetPoint2D((PointRecord*)momWallEnd0)) / 10.0, bottomElev);
      double topElev = momWallAboveElev / 10.0;
      corners[1] = api.GeometryApi.NewPoint3D(GetPointX(GetPoint2D((PointRecord*)momWallEnd0)) / 10.0,
                                              GetPointY(GetPoint2D((PointRecord*)momWallEnd0)) / 10.0, topElev);
      corners[2] = api.GeometryApi.NewPoint3D(GetPointX(GetPoint2D((PointRecord*)momWallEnd1)) / 10.0,
                                              GetPointY(GetPoint2D((PointRecord*)momWallEnd1)) / 10.0, topElev);
      corners[3] = api.GeometryApi.NewPoint3D(GetPointX(GetPoint2D((PointRecord*)momWallEnd1)) / 10.0,
                                              GetPointY(GetPoint2D((PointRecord*)momWallEnd1)) / 10.0, bottomElev);
      return api.GeometryApi.NewClosedPolyline3D(corners);
   }
}
