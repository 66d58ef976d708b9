// Stand-in for the object kinds of the ISM implementation that IsmEntryPoint (002) loads: each kind keeps
// its properties in the IsmObject property bag and reports the IsmObjectType code of its kind.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Ism.EntryPoint_1_0
{
    internal sealed partial class Story : IsmObject, IIsmStory
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.Story; } }
        public double? ReferenceElevation { get { return Get<double?>("ReferenceElevation"); } set { Set("ReferenceElevation", value); } }
        internal double? Elevation { get { object e; return m_properties.TryGetValue("ReferenceElevation", out e) ? (double?)e : null; } }
    }

    internal sealed partial class SubStructure : IsmObject, IIsmSubStructure
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.SubStructure; } }
        /// <summary>
        /// An object is assigned when it is in the Objects list; with includeDependents also when an
        /// object that it depends on is assigned.
        /// </summary>
        public bool IsObjectAssigned(IIsmObject ismObject, bool includeDependents)
        {
            var o = ismObject as IsmObject;
            return o != null && (List("Objects").Contains(o) || includeDependents && o.OwnedBy().Any(owner => IsObjectAssigned(owner, true)));
        }
    }

    internal sealed partial class Concrete : IsmObject, IIsmConcrete
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.Material; } }
        public IsmConcreteCompressiveStrengthTest? CompressiveStrengthTest { get { return Get<IsmConcreteCompressiveStrengthTest?>("CompressiveStrengthTest"); } set { Set("CompressiveStrengthTest", value); } }
        public double? CompressiveStrength { get { return Get<double?>("CompressiveStrength"); } set { Set("CompressiveStrength", value); } }
        public IsmConcretePropertyCalc? ElasticModulusCalc { get { return Get<IsmConcretePropertyCalc?>("ElasticModulusCalc"); } set { Set("ElasticModulusCalc", value); } }
        public double? SpecifiedElasticModulus { get { return Get<double?>("SpecifiedElasticModulus"); } set { Set("SpecifiedElasticModulus", value); } }
        public double? FirstLoadCompressiveStrength { get { return Get<double?>("FirstLoadCompressiveStrength"); } set { Set("FirstLoadCompressiveStrength", value); } }
        public double? FirstLoadSpecifiedElasticModulus { get { return Get<double?>("FirstLoadSpecifiedElasticModulus"); } set { Set("FirstLoadSpecifiedElasticModulus", value); } }
        public double? PoissonsRatio { get { return Get<double?>("PoissonsRatio"); } set { Set("PoissonsRatio", value); } }
        public double? UnitMass { get { return Get<double?>("UnitMass"); } set { Set("UnitMass", value); } }
        public double? UnitMassForLoads { get { return Get<double?>("UnitMassForLoads"); } set { Set("UnitMassForLoads", value); } }
    }

    internal sealed partial class RebarMaterial : IsmObject, IIsmRebarMaterial
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.Rebar; } }
        public double? Area { get { return Get<double?>("Area"); } set { Set("Area", value); } }
        public double? YieldStress { get { return Get<double?>("YieldStress"); } set { Set("YieldStress", value); } }
        public IsmRebarCoating? Coating { get { return Get<IsmRebarCoating?>("Coating"); } }
    }

    /// <summary>
    /// A solid rectangle (Height, Width) or solid circle (Diameter), centred on the section origin.
    /// </summary>
    internal sealed partial class ParametricSection : IsmObject, IIsmParametricSection
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.SectionShape; } }
        public IsmParametricShapeKind? ParametricShapeKind() { return Get<IsmParametricShapeKind?>("ShapeKind"); }
        public void SetSolidRectangleDimensions(double height, double width) { Set("Height", height); Set("Width", width); }
        public void SetSolidCircleDimensions(double diameter) { Set("Diameter", diameter); }
        public void GetSolidRectangleDimensions(out double height, out double width) { height = Get<double>("Height"); width = Get<double>("Width"); }
        public void GetSolidCircleDimensions(out double diameter) { diameter = Get<double>("Diameter"); }
        public IList<IIsmCurveMember> UsedByCurveMembers
        {
            get { return m_model == null ? new List<IIsmCurveMember>() : m_model.GetCurveMembers().Where(m => m.Section == this).ToList(); }
        }
        /// <summary>
        /// These three lists are always new and empty in this stub, even when built-up section
        /// components or varying section segments in the model use this section. The ISM library
        /// lists the objects that use it.
        /// </summary>
        public IList<IIsmBuiltUpSectionComponent> UsedByBuiltUpSectionComponents { get { return new List<IIsmBuiltUpSectionComponent>(); } }
        public IList<IIsmVaryingSectionSegment> UsedByVaryingSectionSegmentsAtStart { get { return new List<IIsmVaryingSectionSegment>(); } }
        public IList<IIsmVaryingSectionSegment> UsedByVaryingSectionSegmentsAtEnd { get { return new List<IIsmVaryingSectionSegment>(); } }
        public IIsmShape2D Shape
        {
            get
            {
                if (ParametricShapeKind() == IsmParametricShapeKind.Circle)
                    return new Surface2D(new CircularArc2D(new Point2D(0, 0), Get<double>("Diameter") / 2, 0, 2 * Math.PI, m_api.Units.AngleFactor));
                double x = Get<double>("Width") / 2, y = Get<double>("Height") / 2;
                return new Surface2D(new Polyline2D(new IIsmPoint2D[] { new Point2D(-x, -y), new Point2D(x, -y), new Point2D(x, y), new Point2D(-x, y), new Point2D(-x, -y) }));
            }
        }
        /// <summary>
        /// Internal (SI) width and height of the section.
        /// </summary>
        internal void Size(out double width, out double height)
        {
            bool circle = ParametricShapeKind() == IsmParametricShapeKind.Circle;
            object w, h;
            m_properties.TryGetValue(circle ? "Diameter" : "Width", out w);
            m_properties.TryGetValue(circle ? "Diameter" : "Height", out h);
            width = (double?)w ?? 0.0;
            height = (double?)h ?? 0.0;
        }
    }

    internal abstract partial class Member : IsmObject, IIsmSpanningMember
    {
        /// <summary>
        /// Internal (SI) points of the member's location.
        /// </summary>
        internal abstract IList<Point3D> Points();
        internal abstract bool Meets(Point3D point, double tolerance);

        public IIsmStory Story { get { return Get<IIsmStory>("Story"); } set { Set("Story", value); } }
        public IsmLoadResistance? LoadResistance { get { return Get<IsmLoadResistance?>("LoadResistance"); } }
        public IList<IIsmNode> Nodes
        {
            get { return m_model == null ? new List<IIsmNode>() : m_model.GetNodes().Where(n => ((Node)n).List("Members").Contains(this)).ToList(); }
        }
        public IList<IIsmMember> NodeConnectedMembers
        {
            get { return Nodes.SelectMany(n => n.Members).Where(m => m != this).Distinct().ToList(); }
        }
        /// <summary>
        /// A member touches a story whose reference elevation lies within the member's elevations.
        /// </summary>
        public bool TouchesStory(IIsmStory story)
        {
            var s = story as Story;
            var points = Points();
            if (s == null || s.Elevation == null || points.Count == 0)
                return false;
            double e = s.Elevation.Value;
            return e >= points.Min(p => p.Z) - Tolerance && e <= points.Max(p => p.Z) + Tolerance;
        }
        public bool TouchesOrOnStory(IIsmStory story) { return story != null && (Story == story || TouchesStory(story)); }
        public IList<IIsmStory> StoriesTouched() { return m_model == null ? new List<IIsmStory>() : m_model.GetStories().Where(TouchesStory).ToList(); }

        T AddRebar<T>(T rebar, string id) where T : Rebar
        {
            m_model.Add(rebar, id);
            rebar.AddMember(this);
            return rebar;
        }
        public IIsmOpenUTieRebar AddOpenUTieRebar(string id) { return AddRebar(new OpenUTieRebar(), id); }
        public IIsmRectangleTieRebar AddRectangleTieRebar(string id) { return AddRebar(new RectangleTieRebar(), id); }
        public IIsmStraightPerpendicularRebar AddStraightPerpendicularRebar(string id) { return AddRebar(new StraightPerpendicularRebar(), id); }

        protected bool CopyShadow(string name)
        {
            if (m_shadow == null || !m_shadow.ContainsKey(name))
                return false;
            CopyShadowProperty(name);
            return true;
        }
    }

    internal sealed partial class CurveMember : Member, IIsmCurveMember
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.CurveMember; } }
        internal override IList<Point3D> Points() { var c = Raw<Curve3D>("Location"); return c == null ? new List<Point3D>() : c.Points; }
        internal override bool Meets(Point3D point, double tolerance) { return Geometry.OnCurve(Points(), point, tolerance); }

        public IsmCurveMemberUse? Use { get { return Get<IsmCurveMemberUse?>("Use"); } set { Set("Use", value); } }
        public IsmCurveMemberSystemKind? SystemKind { get { return Get<IsmCurveMemberSystemKind?>("SystemKind"); } set { Set("SystemKind", value); } }
        public IIsmCurveMemberMaterial Material { get { return Get<IIsmCurveMemberMaterial>("Material"); } set { Set("Material", value); } }
        public IIsmSection Section { get { return Get<IIsmSection>("Section"); } set { Set("Section", value); } }
        public IIsmPoint3D Orientation { get { return Get<IIsmPoint3D>("Orientation"); } set { Set("Orientation", value); } }
        public IIsmCurve3D Location { get { return Get<IIsmCurve3D>("Location"); } set { Set("Location", value); } }
        public IsmSectionPlacementPoint? PlacementPoint { get { return Get<IsmSectionPlacementPoint?>("PlacementPoint"); } set { Set("PlacementPoint", value); } }
        public bool? MirrorShapeAboutYAxis { get { return Get<bool?>("MirrorShapeAboutYAxis"); } set { Set("MirrorShapeAboutYAxis", value); } }
        public bool? RAxisTranslationFixity1 { get { return Get<bool?>("RAxisTranslationFixity1"); } set { Set("RAxisTranslationFixity1", value); } }
        public bool? SAxisTranslationFixity1 { get { return Get<bool?>("SAxisTranslationFixity1"); } set { Set("SAxisTranslationFixity1", value); } }
        public bool? TAxisTranslationFixity1 { get { return Get<bool?>("TAxisTranslationFixity1"); } set { Set("TAxisTranslationFixity1", value); } }
        public bool? RAxisRotationFixity1 { get { return Get<bool?>("RAxisRotationFixity1"); } set { Set("RAxisRotationFixity1", value); } }
        public bool? SAxisRotationFixity1 { get { return Get<bool?>("SAxisRotationFixity1"); } set { Set("SAxisRotationFixity1", value); } }
        public bool? TAxisRotationFixity1 { get { return Get<bool?>("TAxisRotationFixity1"); } set { Set("TAxisRotationFixity1", value); } }
        public bool? RAxisTranslationFixity2 { get { return Get<bool?>("RAxisTranslationFixity2"); } set { Set("RAxisTranslationFixity2", value); } }
        public bool? SAxisTranslationFixity2 { get { return Get<bool?>("SAxisTranslationFixity2"); } set { Set("SAxisTranslationFixity2", value); } }
        public bool? TAxisTranslationFixity2 { get { return Get<bool?>("TAxisTranslationFixity2"); } set { Set("TAxisTranslationFixity2", value); } }
        public bool? RAxisRotationFixity2 { get { return Get<bool?>("RAxisRotationFixity2"); } set { Set("RAxisRotationFixity2", value); } }
        public bool? SAxisRotationFixity2 { get { return Get<bool?>("SAxisRotationFixity2"); } set { Set("SAxisRotationFixity2", value); } }
        public bool? TAxisRotationFixity2 { get { return Get<bool?>("TAxisRotationFixity2"); } set { Set("TAxisRotationFixity2", value); } }
        public bool CopyCompatibleShadowSystemKind() { return CopyShadow("SystemKind"); }

        /// <summary>
        /// Moves the location line by the distance between the old and the new placement point of the
        /// section, so that the section stays where it is. The section's y axis is the part of Orientation
        /// across the member, its x axis that y axis crossed with the member's direction.
        /// </summary>
        public bool SetPlacementPointAndAdjustLocation(IsmSectionPlacementPoint placementPoint)
        {
            var location = Raw<Curve3D>("Location");
            var orientation = Raw<Point3D>("Orientation");
            var section = Section as ParametricSection;
            if (location == null || orientation == null || section == null)
                return false;
            double width, height;
            section.Size(out width, out height);
            double mirror = MirrorShapeAboutYAxis == true ? -1.0 : 1.0;
            double x0, y0, x1, y1;
            Offset(PlacementPoint ?? IsmSectionPlacementPoint.Default, out x0, out y0);
            Offset(placementPoint, out x1, out y1);
            var r = location.StartDirection;
            var t = orientation.Minus(r.Times(orientation.DotProduct(r))).UnitVector();
            var s = t.CrossProduct(r);
            var move = s.Times((x1 - x0) * width * mirror).Plus(t.Times((y1 - y0) * height));
            m_properties["Location"] = location.Offset(move);
            PlacementPoint = placementPoint;
            return true;
        }

        // The placement point as fractions of the section's width and height from its centre.
        static void Offset(IsmSectionPlacementPoint point, out double x, out double y)
        {
            switch (point)
            {
                case IsmSectionPlacementPoint.TopLeft: case IsmSectionPlacementPoint.PrecastHorizontalTopLeft: case IsmSectionPlacementPoint.HorizontalLeft:
                    x = -0.5; y = 0.5; break;
                case IsmSectionPlacementPoint.TopCenter: x = 0.0; y = 0.5; break;
                case IsmSectionPlacementPoint.TopRight: x = 0.5; y = 0.5; break;
                case IsmSectionPlacementPoint.Left: x = -0.5; y = 0.0; break;
                case IsmSectionPlacementPoint.Right: x = 0.5; y = 0.0; break;
                case IsmSectionPlacementPoint.BottomLeft: x = -0.5; y = -0.5; break;
                case IsmSectionPlacementPoint.Bottom: x = 0.0; y = -0.5; break;
                case IsmSectionPlacementPoint.BottomRight: case IsmSectionPlacementPoint.PrecastHorizontalBottomRight: case IsmSectionPlacementPoint.HorizontalRight:
                    x = 0.5; y = -0.5; break;
                default: x = 0.0; y = 0.0; break;
            }
        }
    }

    internal sealed partial class SurfaceMember : Member, IIsmSurfaceMember
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.SurfaceMember; } }
        internal override IList<Point3D> Points() { var s = Raw<TrimmedSurface3D>("Location"); return s == null ? new List<Point3D>() : s.Boundary.Points; }
        internal override bool Meets(Point3D point, double tolerance) { return Geometry.OnRegion(Points(), point, tolerance); }

        public IsmSurfaceMemberUse? Use { get { return Get<IsmSurfaceMemberUse?>("Use"); } set { Set("Use", value); } }
        public IsmSurfaceMemberSystemKind? SystemKind { get { return Get<IsmSurfaceMemberSystemKind?>("SystemKind"); } set { Set("SystemKind", value); } }
        public IIsmTrimmedSurface3D Location { get { return Get<IIsmTrimmedSurface3D>("Location"); } }
        public IIsmMaterial Material { get { return Get<IIsmMaterial>("Material"); } set { Set("Material", value); } }
        public double? Thickness { get { return Get<double?>("Thickness"); } set { Set("Thickness", value); } }
        public double? Offset { get { return Get<double?>("Offset"); } set { Set("Offset", value); } }
        public IsmPlacementSurface? PlacementSurface { get { return Get<IsmPlacementSurface?>("PlacementSurface"); } set { Set("PlacementSurface", value); } }
        public IIsmPoint3D RAxisOrientation { get { return Get<IIsmPoint3D>("RAxisOrientation"); } set { Set("RAxisOrientation", value); } }
        public IsmSurfaceMemberBendingBehavior? BendingBehavior { get { return Get<IsmSurfaceMemberBendingBehavior?>("BendingBehavior"); } set { Set("BendingBehavior", value); } }
        public bool IsPlanar { get { return Points().Count > 0 && Raw<TrimmedSurface3D>("Location").Boundary.IsPlanar(Tolerance); } }
        public bool IsBaseSurfacePlanar() { return IsPlanar; }
        public IIsmCurve3D GetPlanarBoundary() { var s = Location as TrimmedSurface3D; return s == null ? null : s.Boundary; }
        public void SetPlanarBoundary(IIsmCurve3D boundary) { Set("Location", boundary == null ? null : new TrimmedSurface3D(Curve3D.Of(boundary))); }
        public IList<IIsmSurfaceMemberModifier> Modifiers
        {
            get { return m_model == null ? new List<IIsmSurfaceMemberModifier>() : m_model.GetObjects().OfType<IIsmSurfaceMemberModifier>().Where(m => m.SurfaceMember == this).ToList(); }
        }
        public IIsmSurfaceMemberModifier AddModifier(string id) { var m = m_model.Add(new SurfaceMemberModifier(), id); m.m_properties["SurfaceMember"] = this; return m; }
        public IIsmSurfaceMemberOpening AddOpening(string id) { var o = m_model.Add(new SurfaceMemberOpening(), id); o.m_properties["SurfaceMember"] = this; return o; }
        public bool CopyCompatibleShadowSystemKind() { return CopyShadow("SystemKind"); }
        public void PutInStandardForm()
        {
            var s = Raw<TrimmedSurface3D>("Location");
            if (s != null)
                m_properties["Location"] = new TrimmedSurface3D(Standard.Boundary(s.Boundary));
        }
    }

    internal sealed partial class SurfaceMemberModifier : IsmObject, IIsmSurfaceMemberModifier
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.SurfaceMemberModifier; } }
        public IIsmSurfaceMember SurfaceMember { get { return Get<IIsmSurfaceMember>("SurfaceMember"); } }
        public int? ModificationPriority { get { return Get<int?>("ModificationPriority"); } set { Set("ModificationPriority", value); } }
        public IIsmMaterial Material { get { return Get<IIsmMaterial>("Material"); } set { Set("Material", value); } }
        public double? Thickness { get { return Get<double?>("Thickness"); } set { Set("Thickness", value); } }
        public double? Offset { get { return Get<double?>("Offset"); } set { Set("Offset", value); } }
        public IsmPlacementSurface? PlacementSurface { get { return Get<IsmPlacementSurface?>("PlacementSurface"); } set { Set("PlacementSurface", value); } }
        public IIsmPoint3D RAxisOrientation { get { return Get<IIsmPoint3D>("RAxisOrientation"); } set { Set("RAxisOrientation", value); } }
        public IsmSurfaceMemberBendingBehavior? BendingBehavior { get { return Get<IsmSurfaceMemberBendingBehavior?>("BendingBehavior"); } set { Set("BendingBehavior", value); } }
        public bool IsPlanar { get { var s = Raw<TrimmedSurface3D>("Location"); return s != null && s.Boundary.IsPlanar(Tolerance); } }
        public IIsmCurve3D GetPlanarBoundary() { var s = Get<IIsmTrimmedSurface3D>("Location") as TrimmedSurface3D; return s == null ? null : s.Boundary; }
        public void SetPlanarBoundary(IIsmCurve3D boundary) { Set("Location", boundary == null ? null : new TrimmedSurface3D(Curve3D.Of(boundary))); }
    }

    internal sealed partial class SurfaceMemberOpening : IsmObject, IIsmSurfaceMemberOpening
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.SurfaceMemberOpening; } }
        public IIsmSurfaceMember SurfaceMember { get { return Get<IIsmSurfaceMember>("SurfaceMember"); } }
        public IIsmCurve3D GetPlanarBoundary() { var s = Get<IIsmTrimmedSurface3D>("Location") as TrimmedSurface3D; return s == null ? null : s.Boundary; }
        public void SetPlanarBoundary(IIsmCurve3D boundary) { Set("Location", boundary == null ? null : new TrimmedSurface3D(Curve3D.Of(boundary))); }
    }

    internal sealed partial class Node : IsmObject, IIsmNode
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.PrefabricatedSegmentFamily; } }
        public IIsmPoint3D Location { get { return Get<IIsmPoint3D>("Location"); } }
        public IList<IIsmMember> Members { get { return Refs<IIsmMember>("Members"); } }
        public bool TouchesStory(IIsmStory story)
        {
            var s = story as Story;
            var p = Raw<Point3D>("Location");
            return s != null && s.Elevation != null && p != null && Math.Abs(p.Z - s.Elevation.Value) <= Tolerance;
        }
        public IList<IIsmStory> StoriesTouched() { return m_model == null ? new List<IIsmStory>() : m_model.GetStories().Where(TouchesStory).ToList(); }
    }

    internal sealed partial class LoadCase : IsmObject, IIsmLoadCase
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.LoadCase; } }
        public IsmLoadCause? LoadCause { get { return Get<IsmLoadCause?>("LoadCause"); } set { Set("LoadCause", value); } }
        public IsmAnalysisKind? AnalysisKind { get { return Get<IsmAnalysisKind?>("AnalysisKind"); } set { Set("AnalysisKind", value); } }
        public bool? IncludesSelfWeightLoads { get { return Get<bool?>("IncludesSelfWeightLoads"); } set { Set("IncludesSelfWeightLoads", value); } }
        public IList<IIsmLoad> Loads
        {
            get { return m_model == null ? new List<IIsmLoad>() : m_model.GetObjects().OfType<IIsmLoad>().Where(l => l.LoadCase == this).ToList(); }
        }
    }

    internal abstract partial class ForceMemberLoad : IsmObject, IIsmForceMemberLoad
    {
        public IIsmSpanningMember Member { get { return Get<IIsmSpanningMember>("Member"); } }
        public IIsmLoadCase LoadCase { get { return Get<IIsmLoadCase>("LoadCase"); } }
        public bool? UseProjectedScale { get { return Get<bool?>("UseProjectedScale"); } set { Set("UseProjectedScale", value); } }
    }

    internal sealed partial class PointForceMemberLoad : ForceMemberLoad, IIsmPointForceMemberLoad
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.PointForceMemberLoad; } }
        public IIsmPoint3D Location { get { return Get<IIsmPoint3D>("Location"); } }
    }

    internal sealed partial class CurveForceMemberLoad : ForceMemberLoad, IIsmCurveForceMemberLoad
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.UniformForceMemberLoad; } }
        public IIsmCurve3D Location { get { return Get<IIsmCurve3D>("Location"); } set { Set("Location", value); } }
    }

    internal sealed partial class SurfaceForceMemberLoad : ForceMemberLoad, IIsmSurfaceForceMemberLoad
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.PolyPointForceMemberLoad; } }
        public IIsmCurve3D Location { get { return Get<IIsmCurve3D>("Location"); } }
        public IIsmPoint3D ReferencePoint0 { get { return Get<IIsmPoint3D>("ReferencePoint0"); } set { Set("ReferencePoint0", value); } }
        public IIsmPoint3D ReferencePoint1 { get { return Get<IIsmPoint3D>("ReferencePoint1"); } set { Set("ReferencePoint1", value); } }
        public IIsmPoint3D ReferencePoint2 { get { return Get<IIsmPoint3D>("ReferencePoint2"); } set { Set("ReferencePoint2", value); } }
    }

    internal abstract partial class Rebar : IsmObject, IIsmRebar
    {
        public IIsmRebarMaterial Material { get { return Get<IIsmRebarMaterial>("Material"); } set { Set("Material", value); } }
        public IsmRebarUse? Use { get { return Get<IsmRebarUse?>("Use"); } set { Set("Use", value); } }
        public IsmRebarHook? StartHook { get { return Get<IsmRebarHook?>("StartHook"); } set { Set("StartHook", value); } }
        public IsmRebarHook? EndHook { get { return Get<IsmRebarHook?>("EndHook"); } set { Set("EndHook", value); } }
        public void AddMember(IIsmSpanningMember member)
        {
            var list = List("Members");
            if (!list.Contains((IsmObject)member))
                list.Add((IsmObject)member);
        }
        public void PutInStandardForm()
        {
            var path = Raw<Curve3D>("LayoutPath");
            if (path != null)
                m_properties["LayoutPath"] = Standard.Path(path);
        }
    }

    internal abstract partial class PerpendicularRebar : Rebar, IIsmPerpendicularRebar
    {
        public IIsmCurve3D LayoutPath { get { return Get<IIsmCurve3D>("LayoutPath"); } set { Set("LayoutPath", value); } }
        public IIsmPoint3D TAxis { get { return Get<IIsmPoint3D>("TAxis"); } }
        public void SetSAxisTAxis(IIsmPoint3D sAxis, IIsmPoint3D tAxis) { Set("SAxis", sAxis); Set("TAxis", tAxis); }
        public double? Spacing { get { return Get<double?>("Spacing"); } set { Set("Spacing", value); } }
        public IList<IIsmSpanningMember> Members { get { return Refs<IIsmSpanningMember>("Members"); } }
    }

    internal sealed partial class OpenUTieRebar : PerpendicularRebar, IIsmOpenUTieRebar
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.BarMatLayer; } }
        public double? Depth { get { return Get<double?>("Depth"); } set { Set("Depth", value); } }
        public double? Width { get { return Get<double?>("Width"); } set { Set("Width", value); } }
    }

    internal sealed partial class RectangleTieRebar : PerpendicularRebar, IIsmRectangleTieRebar
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.ContinuousRegionBarMatLayer; } }
        public double? Depth { get { return Get<double?>("Depth"); } set { Set("Depth", value); } }
        public double? Width { get { return Get<double?>("Width"); } set { Set("Width", value); } }
    }

    internal sealed partial class StraightPerpendicularRebar : PerpendicularRebar, IIsmStraightPerpendicularRebar
    {
        internal override IsmObjectType Kind { get { return IsmObjectType.LinearConfinementRebarLayer; } }
        public double? Length { get { return Get<double?>("Length"); } set { Set("Length", value); } }
    }

    /// <summary>
    /// The standard form of curves: a path starts at its lower end (by X, then Y, then Z); a closed
    /// boundary runs anticlockwise about its normal's main axis and starts at its lowest point.
    /// </summary>
    internal static class Standard
    {
        static int Compare(IIsmPoint3D a, IIsmPoint3D b)
        {
            foreach (var d in new[] { a.X - b.X, a.Y - b.Y, a.Z - b.Z })
                if (Math.Abs(d) > Model.Tolerance)
                    return Math.Sign(d);
            return 0;
        }

        internal static Curve3D Path(Curve3D path)
        {
            return Compare(path.StartPoint, path.EndPoint) > 0 ? (Curve3D)path.Reversed() : path;
        }

        internal static Curve3D Boundary(Curve3D boundary)
        {
            var points = boundary.Points.ToList();
            bool closed = points.Count > 2 && Compare(points[0], points[points.Count - 1]) == 0;
            if (!closed)
                return Path(boundary);
            points.RemoveAt(points.Count - 1);
            var n = Geometry.Normal(points);
            double main = new[] { n.X, n.Y, n.Z }.OrderBy(c => -Math.Abs(c)).First();
            if (main < 0)
                points.Reverse();
            int first = points.IndexOf(points.Aggregate((a, b) => Compare(a, b) <= 0 ? a : b));
            var ordered = points.Skip(first).Concat(points.Take(first)).ToList();
            ordered.Add(ordered[0]);
            return boundary.Make(ordered);
        }
    }
}
