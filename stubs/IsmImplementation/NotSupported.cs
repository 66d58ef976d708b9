// Members of the ISM interfaces that nothing in the project calls: the stand-in for the ISM implementation
// (see IsmEntryPoint.cs) does not provide them.
using System;
using System.Collections.Generic;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Ism.EntryPoint_1_0
{
    internal sealed partial class Api
    {
        /// <summary>
        /// Every member of Api in this file throws NotSupportedException, where the ISM library
        /// carries out the call. The interface still declares these members, so code that reaches
        /// one compiles and then fails at run time.
        /// </summary>
        void IIsmApi.ClearCaches() { throw new NotSupportedException(); }
        object IIsmApi.Command(string command, object[] parameters) { throw new NotSupportedException(); }
        void IIsmApi.CompareFsrs(string baseFsrPath, string revisedFsrPath, string caption) { throw new NotSupportedException(); }
        void IIsmApi.CompareModels(IIsmModel baseModel, IIsmModel revisedModel, string caption) { throw new NotSupportedException(); }
        void IIsmApi.CompareRepositories(string baseRepositoryPath, string revisedRepositoryPath, string caption) { throw new NotSupportedException(); }
        bool IIsmApi.CreateRepositoryWithUi(string repositoryPath, IIsmModel model, string applicationModelId) { throw new NotSupportedException(); }
        void IIsmApi.DisplayFsr(string fsrPath, string caption) { throw new NotSupportedException(); }
        void IIsmApi.DisplayModel(IIsmModel model, string caption) { throw new NotSupportedException(); }
        void IIsmApi.DisplayRepository(string ismRepositoryPath, string caption) { throw new NotSupportedException(); }
        string IIsmApi.GenerateShortId(string id) { throw new NotSupportedException(); }
        IList<IsmObjectType> IIsmApi.GetAllTypes() { throw new NotSupportedException(); }
        void IIsmApi.GetApiUnits(out IsmLengthUnit lengthUnit, out IsmForceUnit forceUnit, out IsmMassUnit massUnit, out IsmAngleUnit angleUnit, out IsmTemperatureUnit temperatureUnit) { throw new NotSupportedException(); }
        IIsmCustomData IIsmApi.GetCustomData(string repositoryPath, Guid applicationId, string dataId) { throw new NotSupportedException(); }
        IList<IIsmCustomData> IIsmApi.GetCustomDataIds(string repositoryPath) { throw new NotSupportedException(); }
        IList<IIsmDesignHistoryRevision> IIsmApi.GetDesignHistory(string ismRepositoryPath) { throw new NotSupportedException(); }
        IList<IIsmPropertyInfo> IIsmApi.GetPropertyInfoForType(IsmObjectType ismType) { throw new NotSupportedException(); }
        string IIsmApi.ImplementationVersion() { throw new NotSupportedException(); }
        IIsmModel IIsmApi.ImportIfc(string ifcPath, IList<string> tableSectionStandards) { throw new NotSupportedException(); }
        IIsmModel IIsmApi.ImportIfcWithUI(string ifcPath) { throw new NotSupportedException(); }
        void IIsmApi.LiteralUpdateRepository(string repositoryPath, IIsmModel appModel, IsmChangeMagnitude magnitude, string historyLogMessage) { throw new NotSupportedException(); }
        void IIsmApi.MergeDesignHistoryRevisions(IIsmDesignHistoryRevision startRevision, IIsmDesignHistoryRevision endRevision, string description) { throw new NotSupportedException(); }
        IIsmCustomData IIsmApi.NewCustomData(Guid applicationId, string dataId) { throw new NotSupportedException(); }
        /// <summary>
        /// Reading ProjectWiseApi throws, so even a null check on it fails in this stub.
        /// </summary>
        IIsmProjectWiseApi IIsmApi.ProjectWiseApi { get { throw new NotSupportedException(); } }
        IIsmModel IIsmApi.ReadFsr(string fsrPath) { throw new NotSupportedException(); }
        IIsmModel IIsmApi.ReadRepository(IIsmDesignHistoryRevision revision, string filterDllPath, string filterClassName, string filterInitializer) { throw new NotSupportedException(); }
        IIsmModel IIsmApi.ReadRepositoryWithUi(IIsmDesignHistoryRevision revision, string filterDllPath, string filterClassName, string filterInitializer) { throw new NotSupportedException(); }
        IIsmModel IIsmApi.ReadRepositoryWithoutUi(IIsmDesignHistoryRevision revision, string filterDllPath, string filterClassName, string filterInitializer) { throw new NotSupportedException(); }
        void IIsmApi.RecoverDesignHistoryRevision(IIsmDesignHistoryRevision revision, string description) { throw new NotSupportedException(); }
        void IIsmApi.SetCustomData(string repositoryPath, IIsmCustomData customData) { throw new NotSupportedException(); }
        void IIsmApi.ShowRevisionHistory(string ismRepositoryPath, out bool latestVersionChanged) { throw new NotSupportedException(); }
        bool IIsmApi.SupportsCommand(string command) { throw new NotSupportedException(); }
        IIsmTestResult IIsmApi.Test_CompareModels(string testName, IIsmModel expectedModel, IIsmModel actualModel) { throw new NotSupportedException(); }
        void IIsmApi.Test_FilterModel(IIsmModel model, string dllPath, string filterClassName, string filterInitializer) { throw new NotSupportedException(); }
        void IIsmApi.UndoDesignHistoryRevisionsBackTo(IIsmDesignHistoryRevision revision) { throw new NotSupportedException(); }
        IIsmUpdateApplicationInfo IIsmApi.UpdateApplication(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId) { throw new NotSupportedException(); }
        IIsmUpdateApplicationInfo IIsmApi.UpdateApplicationWithUi(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId) { throw new NotSupportedException(); }
        IIsmUpdateApplicationInfo IIsmApi.UpdateApplicationWithoutUi(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer) { throw new NotSupportedException(); }
        bool IIsmApi.UpdateRepository(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId) { throw new NotSupportedException(); }
        bool IIsmApi.UpdateRepositoryWithUi(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId) { throw new NotSupportedException(); }
        void IIsmApi.UpdateRepositoryWithoutUi(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, IsmChangeMagnitude magnitude, string historyLogMessage) { throw new NotSupportedException(); }
        void IIsmApi.WriteFsr(IIsmModel model, string fsrPath) { throw new NotSupportedException(); }
        void IIsmApi.WriteIModel(string ismRepositoryPath, string iModelPath, bool allowPrint, bool allowExport, string password) { throw new NotSupportedException(); }
        void IIsmApi.WriteIModelWithUI(string ismRepositoryPath) { throw new NotSupportedException(); }
        void IIsmApi.WriteIfc(IIsmModel model, string ifcPath) { throw new NotSupportedException(); }
    }

    internal sealed partial class CircularArc2D
    {
        IIsmCircularArc2D IIsmCircularArc2D.MirroredAboutYAxis() { throw new NotSupportedException(); }
        IIsmCircularArc2D IIsmCircularArc2D.Offset(IIsmPoint2D distance) { throw new NotSupportedException(); }
        IIsmCircularArc2D IIsmCircularArc2D.Rotated(double angle) { throw new NotSupportedException(); }
        IIsmCircularArc2D IIsmCircularArc2D.RotatedAbout(IIsmPoint2D center, double angle) { throw new NotSupportedException(); }
    }

    internal sealed partial class Concrete
    {
        /// <summary>
        /// The getter and setter both throw, so assigning one of these Concrete values fails just
        /// as reading it does.
        /// </summary>
        double? IIsmConcrete.FirstLoadSpecifiedTensileStrength { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        double? IIsmConcrete.SpecifiedTensileStrength { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IsmConcretePropertyCalc? IIsmConcrete.TensileStrengthCalc { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        double? IIsmConcrete.ThermalExpansionCoefficient { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IList<IIsmCompositeDeck> IIsmConcrete.UsedByCompositeDecks { get { throw new NotSupportedException(); } }
        IList<IIsmCurveMember> IIsmCurveMemberMaterial.UsedByCurveMembers { get { throw new NotSupportedException(); } }
        IList<IIsmFeatureAddition> IIsmFeatureMaterial.UsedByFeatures { get { throw new NotSupportedException(); } }
        bool IIsmMaterial.CopyShadowIdByName() { throw new NotSupportedException(); }
        bool IIsmMaterial.IsCurveMemberMaterial { get { throw new NotSupportedException(); } }
        bool IIsmMaterial.IsFeatureMaterial { get { throw new NotSupportedException(); } }
        bool IIsmMaterial.IsSurfaceMemberMaterial { get { throw new NotSupportedException(); } }
    }

    internal abstract partial class Curve2D
    {
        /// <summary>
        /// Curve2D and Curve3D are abstract, so every derived curve inherits these throwing members
        /// unless it implements the interface again.
        /// </summary>
        IIsmPoint2D IIsmCurve2D.DirectionAlongLength(double distance) { throw new NotSupportedException(); }
        IIsmPoint2D IIsmCurve2D.DirectionAlongRatio(double ratio) { throw new NotSupportedException(); }
        IIsmPoint2D IIsmCurve2D.EndDirection { get { throw new NotSupportedException(); } }
        bool IIsmCurve2D.IsClosed(double proportionalTolerance, double absoluteTolerance) { throw new NotSupportedException(); }
        IIsmCurve2D IIsmCurve2D.MirroredAboutYAxis() { throw new NotSupportedException(); }
        IIsmCurve2D IIsmCurve2D.Offset(IIsmPoint2D distance) { throw new NotSupportedException(); }
        IIsmPoint2D IIsmCurve2D.PointAlongLength(double distance) { throw new NotSupportedException(); }
        IIsmPoint2D IIsmCurve2D.PointAlongRatio(double ratio) { throw new NotSupportedException(); }
        IIsmCurve2D IIsmCurve2D.Rotated(double angle) { throw new NotSupportedException(); }
        IIsmCurve2D IIsmCurve2D.RotatedAbout(IIsmPoint2D center, double angle) { throw new NotSupportedException(); }
        /// <summary>
        /// Only this tolerance-based Equals throws. Calls to object.Equals do not go through it.
        /// </summary>
        bool IIsmGeometric.Equals(IIsmGeometric other, double proportionalTolerance, double absoluteTolerance) { throw new NotSupportedException(); }
    }

    internal abstract partial class Curve3D
    {
        IIsmPoint3D IIsmCurve3D.ClosestPoint(IIsmPoint3D point) { throw new NotSupportedException(); }
        IIsmPoint3D IIsmCurve3D.DirectionAlongLength(double distance) { throw new NotSupportedException(); }
        IIsmPoint3D IIsmCurve3D.DirectionAlongRatio(double ratio) { throw new NotSupportedException(); }
        IIsmPoint3D IIsmCurve3D.EndDirection { get { throw new NotSupportedException(); } }
        bool IIsmCurve3D.HasStandardBoundaryDirection() { throw new NotSupportedException(); }
        bool IIsmCurve3D.HasStandardBoundaryStartPoint() { throw new NotSupportedException(); }
        bool IIsmCurve3D.HasStandardLocationStartPoint() { throw new NotSupportedException(); }
        IIsmCurve3D IIsmCurve3D.InGlobalCoordinates(IIsmCoordinateSystem3D coordinateSystem) { throw new NotSupportedException(); }
        IIsmCurve3D IIsmCurve3D.InLocalCoordinates(IIsmCoordinateSystem3D coordinateSystem) { throw new NotSupportedException(); }
        bool IIsmCurve3D.IsClosed(double proportionalTolerance, double absoluteTolerance) { throw new NotSupportedException(); }
        bool IIsmCurve3D.IsRegionLinear(int index) { throw new NotSupportedException(); }
        double IIsmCurve3D.LimitedRatio(IIsmPoint3D point) { throw new NotSupportedException(); }
        IIsmPoint3D IIsmCurve3D.PointAlongLength(double distance) { throw new NotSupportedException(); }
        IIsmPoint3D IIsmCurve3D.PointAlongRatio(double ratio) { throw new NotSupportedException(); }
        double IIsmCurve3D.Ratio(IIsmPoint3D point) { throw new NotSupportedException(); }
        int IIsmCurve3D.RegionCount { get { throw new NotSupportedException(); } }
        int IIsmCurve3D.StandardBoundaryStartPointIndex() { throw new NotSupportedException(); }
        IIsmPolyline3D IIsmCurve3D.ToControlPointPolyline() { throw new NotSupportedException(); }
        IIsmPolyline3D IIsmCurve3D.ToDefaultPolyline() { throw new NotSupportedException(); }
        bool IIsmGeometric.Equals(IIsmGeometric other, double proportionalTolerance, double absoluteTolerance) { throw new NotSupportedException(); }
    }

    internal sealed partial class CurveForceMemberLoad
    {
        IIsmPoint3D IIsmCurveForceMemberLoad.Force0 { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IIsmPoint3D IIsmCurveForceMemberLoad.Force1 { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        bool IIsmCurveForceMemberLoad.IsUniformForceAndMoment() { throw new NotSupportedException(); }
        IIsmPoint3D IIsmCurveForceMemberLoad.Moment0 { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IIsmPoint3D IIsmCurveForceMemberLoad.Moment1 { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        void IIsmCurveForceMemberLoad.SetUniformForceAndMoment(IIsmPoint3D force, IIsmPoint3D moment) { throw new NotSupportedException(); }
    }

    internal sealed partial class CurveMember
    {
        IIsmShearStudZone IIsmCurveMember.AddShearStudZone() { throw new NotSupportedException(); }
        bool IIsmCurveMember.AlignNodes() { throw new NotSupportedException(); }
        IsmCurveMemberAxialBehavior? IIsmCurveMember.AxialBehavior { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        double? IIsmCurveMember.Camber { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IIsmCoordinateSystem3D IIsmCurveMember.CoordinateSystemAtStart() { throw new NotSupportedException(); }
        bool IIsmCurveMember.CopyShadowId(double tolerance) { throw new NotSupportedException(); }
        bool IIsmCurveMember.CopyShadowMirrorAndAdjustAll() { throw new NotSupportedException(); }
        bool IIsmCurveMember.CopyShadowPlacementPointAndAdjustLocation() { throw new NotSupportedException(); }
        bool IIsmCurveMember.CopyShadowShearStudZones(int studCount) { throw new NotSupportedException(); }
        IIsmNode IIsmCurveMember.FirstNode { get { throw new NotSupportedException(); } }
        bool IIsmCurveMember.ForceOrientationPerpendicularToLocation() { throw new NotSupportedException(); }
        bool? IIsmCurveMember.IsEndNode(IIsmNode node, double tolerance) { throw new NotSupportedException(); }
        bool? IIsmCurveMember.IsInteriorNode(IIsmNode node, double tolerance) { throw new NotSupportedException(); }
        bool? IIsmCurveMember.IsStartNode(IIsmNode node, double tolerance) { throw new NotSupportedException(); }
        IIsmNode IIsmCurveMember.LastNode { get { throw new NotSupportedException(); } }
        IList<IIsmNode> IIsmCurveMember.NodesInOrder { get { throw new NotSupportedException(); } }
        double? IIsmCurveMember.ReactionForceAtEnd { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        double? IIsmCurveMember.ReactionForceAtStart { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IsmLimitState? IIsmCurveMember.ReactionLimitState { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        double? IIsmCurveMember.ReactionMomentAtEnd { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        double? IIsmCurveMember.ReactionMomentAtStart { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        bool IIsmCurveMember.ReverseLocationAndAdjustAll() { throw new NotSupportedException(); }
        bool IIsmCurveMember.SetUseBasedOnLocation() { throw new NotSupportedException(); }
        IList<IIsmShearStudZone> IIsmCurveMember.ShearStudZones { get { throw new NotSupportedException(); } }
        IList<IIsmShearStudZone> IIsmCurveMember.ShearStudZonesInOrder { get { throw new NotSupportedException(); } }
        IList<string> IIsmCurveMember.SteelConnectionTagAtEnd { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IList<string> IIsmCurveMember.SteelConnectionTagAtStart { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        int? IIsmCurveMember.TotalShearStudCount { get { throw new NotSupportedException(); } }
    }

    internal abstract partial class ForceMemberLoad
    {
        bool IIsmForceMemberLoad.CopyShadowId(double tolerance) { throw new NotSupportedException(); }
        bool IIsmLoad.IsStaticLoad() { throw new NotSupportedException(); }
    }

    internal sealed partial class GeometryApi
    {
        /// <summary>
        /// Both overloads of each factory throw, so switching between the point form and the
        /// coordinate form makes no difference.
        /// </summary>
        IIsmAxesOrientation3D IIsmGeometryApi.NewAxesOrientation3D(IIsmPoint3D rAxis, IIsmPoint3D sAxis) { throw new NotSupportedException(); }
        IIsmAxesOrientation3D IIsmGeometryApi.NewAxesOrientation3D(double rX, double rY, double rZ, double sX, double sY, double sZ) { throw new NotSupportedException(); }
        IIsmSurface2D IIsmGeometryApi.NewCircle2D(IIsmPoint2D center, double radius) { throw new NotSupportedException(); }
        IIsmSurface2D IIsmGeometryApi.NewCircle2D(double centerX, double centerY, double radius) { throw new NotSupportedException(); }
        IIsmCircularArc2D IIsmGeometryApi.NewCircularArc2D(IIsmPoint2D center, double radius, double startAngle, double sweepAngle) { throw new NotSupportedException(); }
        IIsmCircularArc2D IIsmGeometryApi.NewCircularArc2D(double centerX, double centerY, double radius, double startAngle, double sweepAngle) { throw new NotSupportedException(); }
        IIsmCircularArc3D IIsmGeometryApi.NewCircularArc3D(IIsmPoint3D center, double radius, IIsmPoint3D rAxis, IIsmPoint3D tAxis, double startAngle, double sweepAngle) { throw new NotSupportedException(); }
        IIsmPolyline2D IIsmGeometryApi.NewClosedPolyline2D(IIsmPoint2D[] points) { throw new NotSupportedException(); }
        IIsmPolyline2D IIsmGeometryApi.NewClosedPolyline2D(double[] x, double[] y) { throw new NotSupportedException(); }
        IIsmCoordinateSystem3D IIsmGeometryApi.NewCoordinateSystem3D(IIsmPoint3D origin, IIsmAxesOrientation3D axes) { throw new NotSupportedException(); }
        IIsmCurveChain2D IIsmGeometryApi.NewCurveChain2D(IIsmCurve2D[] curves) { throw new NotSupportedException(); }
        IIsmCurveChain3D IIsmGeometryApi.NewCurveChain3D(IIsmCurve3D[] curves) { throw new NotSupportedException(); }
        IIsmCylinder3D IIsmGeometryApi.NewCylinder3D(IIsmCoordinateSystem3D coordinateSystem, double radius) { throw new NotSupportedException(); }
        IIsmEllipticalArc2D IIsmGeometryApi.NewEllipticalArc2D(IIsmPoint2D center, double xAxisRadius, double yAxisRadius, double startAngle, double sweepAngle) { throw new NotSupportedException(); }
        IIsmEllipticalArc2D IIsmGeometryApi.NewEllipticalArc2D(double centerX, double centerY, double xAxisRadius, double yAxisRadius, double startAngle, double sweepAngle) { throw new NotSupportedException(); }
        IIsmEllipticalArc3D IIsmGeometryApi.NewEllipticalArc3D(IIsmPoint3D center, double rAxisRadius, double sAxisRadius, IIsmPoint3D rAxis, IIsmPoint3D tAxis, double startAngle, double sweepAngle) { throw new NotSupportedException(); }
        IIsmEllipticalCylinder3D IIsmGeometryApi.NewEllipticalCylinder3D(IIsmCoordinateSystem3D coordinateSystem, double rAxisRadius, double sAxisRadius) { throw new NotSupportedException(); }
        IIsmHalfPlaneSpace3D IIsmGeometryApi.NewHalfPlaneSpace3D(IIsmPoint3D referencePoint, IIsmPoint3D normalVector) { throw new NotSupportedException(); }
        IIsmMultiSurface2D IIsmGeometryApi.NewMultiSurface2D(IIsmSurface2D[] surfaces) { throw new NotSupportedException(); }
        IIsmPlane3D IIsmGeometryApi.NewPlane3D(IIsmPoint3D originPoint, IIsmPoint3D normalVector) { throw new NotSupportedException(); }
        IIsmSurface2D IIsmGeometryApi.NewPolygon2D(IIsmPoint2D[] points) { throw new NotSupportedException(); }
        IIsmSurface2D IIsmGeometryApi.NewPolygon2D(double[] x, double[] y) { throw new NotSupportedException(); }
        IIsmSolidExtrusion3D IIsmGeometryApi.NewSolidExtrusion3D(IIsmCoordinateSystem3D coordinateSystem, IIsmSurface2D baseSurface, double thickness, IsmExtrusionPlacement placement) { throw new NotSupportedException(); }
        IIsmSurface2D IIsmGeometryApi.NewSurface2D(IIsmCurve2D outerPerimeter) { throw new NotSupportedException(); }
        IIsmSurface2D IIsmGeometryApi.NewSurface2D(IIsmCurve2D outerPerimeter, IIsmCurve2D[] holes) { throw new NotSupportedException(); }
        IIsmTrimmedSurface3D IIsmGeometryApi.NewTrimmedSurface3D(IIsmCurve3D boundary) { throw new NotSupportedException(); }
        IIsmTrimmedSurface3D IIsmGeometryApi.NewTrimmedSurface3D(IIsmSurface3D surface, IIsmCurve3D boundary) { throw new NotSupportedException(); }
        IIsmTrimmedSurface3D IIsmGeometryApi.NewTrimmedSurface3D(IIsmSurface3D surface, IIsmCurve3D boundary1, IIsmCurve3D boundary2) { throw new NotSupportedException(); }
        IIsmVolumeExtrusion3D IIsmGeometryApi.NewVolumeExtrusion3D(IIsmCoordinateSystem3D coordinateSystem, IIsmShape2D baseShape, double thickness, IsmExtrusionPlacement placement) { throw new NotSupportedException(); }
    }

    internal sealed partial class LineSegment2D
    {
        IIsmPoint2D IIsmLineSegment2D.ClosestLinePoint(IIsmPoint2D point) { throw new NotSupportedException(); }
        IIsmPoint2D IIsmLineSegment2D.ClosestSegmentPoint(IIsmPoint2D point) { throw new NotSupportedException(); }
        double IIsmLineSegment2D.DistanceFromLine(IIsmPoint2D point) { throw new NotSupportedException(); }
        double IIsmLineSegment2D.DistanceFromSegment(IIsmPoint2D point) { throw new NotSupportedException(); }
        double IIsmLineSegment2D.LimitedRatio(IIsmPoint2D point) { throw new NotSupportedException(); }
        IIsmLineSegment2D IIsmLineSegment2D.MirroredAboutYAxis() { throw new NotSupportedException(); }
        IIsmLineSegment2D IIsmLineSegment2D.Offset(IIsmPoint2D distance) { throw new NotSupportedException(); }
        IIsmLineSegment2D IIsmLineSegment2D.Portion(double startRatio, double endRatio) { throw new NotSupportedException(); }
        IIsmLineSegment2D IIsmLineSegment2D.Rotated(double angle) { throw new NotSupportedException(); }
        IIsmLineSegment2D IIsmLineSegment2D.RotatedAbout(IIsmPoint2D center, double angle) { throw new NotSupportedException(); }
        IIsmLineSegment2D IIsmLineSegment2D.SnappedToLine(IIsmLineSegment2D line) { throw new NotSupportedException(); }
        IIsmPoint2D IIsmLineSegment2D.UnitVector() { throw new NotSupportedException(); }
    }

    internal sealed partial class LineSegment3D
    {
        bool IIsmLineSegment3D.AnyDirectionEquals(IIsmLineSegment3D other, double proportionalTolerance, double absoluteTolerance) { throw new NotSupportedException(); }
        IIsmPoint3D IIsmLineSegment3D.ClosestLinePoint(IIsmPoint3D point) { throw new NotSupportedException(); }
        IIsmPoint3D IIsmLineSegment3D.ClosestSegmentPoint(IIsmPoint3D point) { throw new NotSupportedException(); }
        double IIsmLineSegment3D.DistanceFromLine(IIsmPoint3D point) { throw new NotSupportedException(); }
        double IIsmLineSegment3D.DistanceFromSegment(IIsmPoint3D point) { throw new NotSupportedException(); }
        IIsmLineSegment3D IIsmLineSegment3D.InGlobalCoordinates(IIsmCoordinateSystem3D coordinateSystem) { throw new NotSupportedException(); }
        IIsmLineSegment3D IIsmLineSegment3D.InLocalCoordinates(IIsmCoordinateSystem3D coordinateSystem) { throw new NotSupportedException(); }
        IIsmLineSegment3D IIsmLineSegment3D.Portion(double startRatio, double endRatio) { throw new NotSupportedException(); }
        IIsmLineSegment3D IIsmLineSegment3D.SnappedToLine(IIsmLineSegment3D line) { throw new NotSupportedException(); }
    }

    internal sealed partial class LoadCase
    {
        IIsmCurveForceMemberLoad IIsmLoadCase.AddCurveForce(IIsmSpanningMember member, string id) { throw new NotSupportedException(); }
        IIsmPointForceMemberLoad IIsmLoadCase.AddPointForce(IIsmSpanningMember member, string id) { throw new NotSupportedException(); }
        IIsmPointReaction IIsmLoadCase.AddPointReaction(IIsmMember member, string id) { throw new NotSupportedException(); }
        IIsmSurfaceForceMemberLoad IIsmLoadCase.AddSurfaceForce(IIsmSurfaceMember member, string id) { throw new NotSupportedException(); }
        void IIsmLoadCase.AssignToSubStructure(IIsmSubStructure ismSubStructure, bool includeLoads, bool includeReactions) { throw new NotSupportedException(); }
        bool IIsmLoadCase.CopyCompatibleShadowLoadCause() { throw new NotSupportedException(); }
        IList<IIsmPointReaction> IIsmLoadCase.PointReactions { get { throw new NotSupportedException(); } }
        IList<IIsmReaction> IIsmLoadCase.Reactions { get { throw new NotSupportedException(); } }
    }

    internal abstract partial class Member
    {
        bool IIsmMember.IsNodeConnectedTo(IIsmMember member) { throw new NotSupportedException(); }
        bool IIsmMember.IsSpanningMember() { throw new NotSupportedException(); }
        bool IIsmMember.IsSupportMember() { throw new NotSupportedException(); }
        IList<IIsmPointReaction> IIsmMember.PointReactions { get { throw new NotSupportedException(); } }
        IList<IIsmReaction> IIsmMember.Reactions { get { throw new NotSupportedException(); } }
        IList<IIsmStory> IIsmMember.StoriesTouchedOrOn() { throw new NotSupportedException(); }
    }

    internal sealed partial class ParametricSection
    {
        IIsmPoint2D IIsmConstantSection.MirroredPlacementPointLocation(IsmSectionPlacementPoint placementPoint) { throw new NotSupportedException(); }
        IIsmSectionProperties IIsmConstantSection.MirroredSectionProperties { get { throw new NotSupportedException(); } }
        IIsmShape2D IIsmConstantSection.MirroredShape { get { throw new NotSupportedException(); } }
        IIsmPoint2D IIsmConstantSection.PlacementPointLocation(IsmSectionPlacementPoint placementPoint) { throw new NotSupportedException(); }
        IIsmSectionProperties IIsmConstantSection.SectionProperties { get { throw new NotSupportedException(); } }
        /// <summary>
        /// These getters throw before any out parameter is assigned, so no dimension reaches the
        /// caller.
        /// </summary>
        void IIsmFixedParametricSection.GetBentPlateDimensions(out double width, out double thickness, out double angle, out double radius) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetCShapeDimensions(out double depth, out double flangeThickness, out double flangeWidth, out double webThickness) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetDoubleLShapeDimensions(out double depth, out double width, out double thickness, out double spacing) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetDoubleTShapeDimensions(out double depth, out double flangeThickness, out double flangeWidth, out double span, out double webThickness) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetDoubleTShapeDimensionsTapered(out double depth, out double flangeThickness, out double flangeWidth, out double span, out double webThicknessTop, out double webThicknessBottom) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetHollowCircleDimensions(out double outerDiameter, out double thickness) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetHollowRectangleDimensions(out double height, out double width, out double thickness) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetIShapeDimensions(out double depth, out double flangeThickness, out double flangeWidth, out double webThickness) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetLShapeDimensions(out double depth, out double width, out double thickness) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetRoundedCDimensions(out double depth, out double width, out double thickness, out double cornerRadius) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetRoundedHollowRectangleDimensions(out double depth, out double width, out double thickness, out double cornerRadius) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetRoundedLippedCDimensions(out double depth, out double width, out double lipLength, out double thickness, out double cornerRadius) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetRoundedLippedZDimensions(out double depth, out double flangeWidth, out double lipLength, out double thickness, out double cornerRadius) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetRoundedZDimensions(out double depth, out double flangeWidth, out double thickness, out double cornerRadius) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetSchifflerizedLDimensions(out double legLength, out double thickness) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetTShapeDimensions(out double depth, out double flangeThickness, out double flangeWidth, out double webThickness) { throw new NotSupportedException(); }
        void IIsmFixedParametricSection.GetTShapeDimensionsTapered(out double depth, out double flangeThickness, out double flangeWidth, out double webThicknessTop, out double webThicknessBottom) { throw new NotSupportedException(); }
    }

    internal sealed partial class Plane3D
    {
        bool IIsmGeometric.Equals(IIsmGeometric other, double proportionalTolerance, double absoluteTolerance) { throw new NotSupportedException(); }
    }

    internal sealed partial class RebarMaterial
    {
        bool IIsmMaterial.CopyShadowIdByName() { throw new NotSupportedException(); }
        bool IIsmMaterial.IsCurveMemberMaterial { get { throw new NotSupportedException(); } }
        bool IIsmMaterial.IsFeatureMaterial { get { throw new NotSupportedException(); } }
        bool IIsmMaterial.IsSurfaceMemberMaterial { get { throw new NotSupportedException(); } }
    }
}
