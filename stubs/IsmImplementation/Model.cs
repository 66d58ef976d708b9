// Stand-in for the models of the ISM implementation that IsmEntryPoint (002) loads: objects with ids,
// IsmType codes and properties in a property bag, kept in SI units and converted to and from the api's
// units on every access, with removal of dependent objects and the nodes where members meet.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Ism.EntryPoint_1_0
{
    /// <summary>
    /// The units of an api: factors from one api unit to metres, newtons, kilograms and radians.
    /// </summary>
    internal sealed class Units
    {
        internal IsmLengthUnit Length = IsmLengthUnit.Meter;
        internal IsmForceUnit Force = IsmForceUnit.Newton;
        internal IsmMassUnit Mass = IsmMassUnit.Kilogram;
        internal IsmAngleUnit Angle = IsmAngleUnit.Radian;
        internal IsmTemperatureUnit Temperature = IsmTemperatureUnit.Centigrade;

        internal double LengthFactor { get { return Length == IsmLengthUnit.Millimeter ? 0.001 : Length == IsmLengthUnit.Centimeter ? 0.01 : Length == IsmLengthUnit.Foot ? 0.3048 : 1.0; } }
        internal double ForceFactor { get { return Force == IsmForceUnit.Kilogram ? 9.80665 : Force == IsmForceUnit.Pound ? 4.4482216152605 : 1.0; } }
        internal double MassFactor { get { return Mass == IsmMassUnit.Pound ? 0.45359237 : 1.0; } }
        internal double AngleFactor { get { return Angle == IsmAngleUnit.Degree ? Math.PI / 180 : 1.0; } }

        // The dimension of each property that has one: L length, F force, M mass; after '/' divided.
        static readonly Dictionary<string, string> s_dimensions = new Dictionary<string, string>();
        static Units()
        {
            foreach (var n in new[] { "ReferenceElevation", "Thickness", "Offset", "Width", "Depth", "Length", "Spacing", "BarSpacing",
                "Height", "Diameter", "Location", "LayoutPath", "ReferencePoint0", "ReferencePoint1", "ReferencePoint2" })
                s_dimensions[n] = "L";
            s_dimensions["Area"] = "LL";
            foreach (var n in new[] { "YieldStress", "CompressiveStrength", "SpecifiedElasticModulus", "FirstLoadCompressiveStrength", "FirstLoadSpecifiedElasticModulus" })
                s_dimensions[n] = "F/LL";
            s_dimensions["UnitMass"] = s_dimensions["UnitMassForLoads"] = "M/LLL";
            s_dimensions["Force0"] = s_dimensions["Force1"] = "F";
            s_dimensions["Moment0"] = s_dimensions["Moment1"] = "FL";
        }

        /// <summary>
        /// The factor from the api's unit of the named property to SI.
        /// </summary>
        internal double Factor(string propertyName)
        {
            string dimension;
            if (!s_dimensions.TryGetValue(propertyName, out dimension))
                return 1.0;
            double f = 1.0;
            bool divide = false;
            foreach (char c in dimension)
            {
                double g = c == 'L' ? LengthFactor : c == 'F' ? ForceFactor : c == 'M' ? MassFactor : 1.0;
                if (c == '/')
                    divide = true;
                else
                    f = divide ? f / g : f * g;
            }
            return f;
        }

        internal static object Scale(object value, double f)
        {
            if (f == 1.0 || value == null)
                return value;
            if (value is double)
                return (double)value * f;
            if (value is IIsmPoint3D)
                return ((IIsmPoint3D)value).Times(f);
            if (value is Curve3D)
                return ((Curve3D)value).Scaled(f);
            if (value is TrimmedSurface3D)
                return new TrimmedSurface3D((Curve3D)((TrimmedSurface3D)value).Boundary.Scaled(f));
            return value;
        }
    }

    internal sealed class PropertyInfo : IIsmPropertyInfo
    {
        internal PropertyInfo(bool isClearable) { IsClearable = isClearable; }
        public bool IsClearable { get; }
    }

    /// <summary>
    /// An object of a model. Properties are kept by name (the IsmPropName names) in SI units; references to
    /// other objects are kept as the objects, lists of them as lists.
    /// </summary>
    internal abstract partial class IsmObject : IIsmObject
    {
        // The properties that make the object what it is: they cannot be cleared, and removing the object
        // they name removes this one (see Model.RemoveObject).
        internal static readonly HashSet<string> Owners = new HashSet<string> { "SurfaceMember", "Member", "LoadCase", "Members" };
        internal static readonly HashSet<string> NotClearable = new HashSet<string>(Owners) { "Location" };
        internal const double Tolerance = EntryPoint_1_0.Model.Tolerance;

        internal Model m_model;
        internal Api m_api;
        internal string m_id;
        internal readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();
        /// <summary>
        /// The properties as read from the repository, or null for an object that was not read.
        /// </summary>
        internal Dictionary<string, object> m_shadow;

        internal abstract IsmObjectType Kind { get; }

        public string Id { get { return m_id; } }
        public string ShortId { get { return Api.ShortId(m_id); } }
        public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public IsmObjectType IsmType { get { return Kind; } }
        public IIsmModel Model { get { return m_model; } }
        public IEnumerable<string> DefinedProperties() { return m_properties.Keys.ToList(); }
        public IIsmPropertyInfo GetPropertyInfo(string propertyName) { return m_api.PropertyInfo(propertyName); }
        public void ClearProperty(string propertyName) { m_properties.Remove(propertyName); }
        public void CopyShadowProperty(string propertyName)
        {
            object value;
            if (m_shadow == null)
                return;
            if (m_shadow.TryGetValue(propertyName, out value))
                m_properties[propertyName] = value;
            else
                m_properties.Remove(propertyName);
        }
        public void RemoveFromModel() { if (m_model != null) m_model.RemoveObject(this); }
        public void SetProperty(string propertyName, object value) { Set(propertyName, value); }

        protected T Get<T>(string name)
        {
            object value;
            if (!m_properties.TryGetValue(name, out value))
                return default(T);
            return (T)Units.Scale(value, 1.0 / m_api.Units.Factor(name));
        }

        protected void Set(string name, object value)
        {
            if (value == null)
                m_properties.Remove(name);
            else
                m_properties[name] = Units.Scale(Internal(value), m_api.Units.Factor(name));
        }

        protected IList<T> Refs<T>(string name)
        {
            object value;
            return m_properties.TryGetValue(name, out value) ? ((List<IsmObject>)value).Cast<T>().ToList() : new List<T>();
        }

        static object Internal(object value)
        {
            if (value is IIsmPoint3D)
                return Point3D.Of((IIsmPoint3D)value);
            if (value is IIsmCurve3D)
                return Curve3D.Of((IIsmCurve3D)value);
            return value;
        }

        /// <summary>
        /// The internal (SI) value of a property.
        /// </summary>
        internal T Raw<T>(string name) where T : class
        {
            object value;
            return m_properties.TryGetValue(name, out value) ? value as T : null;
        }

        internal List<IsmObject> List(string name)
        {
            object value;
            if (!m_properties.TryGetValue(name, out value))
                m_properties[name] = value = new List<IsmObject>();
            return (List<IsmObject>)value;
        }

        internal void Snapshot() { m_shadow = m_properties.ToDictionary(p => p.Key, p => p.Value is List<IsmObject> ? new List<IsmObject>((List<IsmObject>)p.Value) : p.Value); }

        /// <summary>
        /// The objects this one depends on: removing one of them removes this one.
        /// </summary>
        internal IEnumerable<IsmObject> OwnedBy()
        {
            foreach (var name in Owners)
            {
                object value;
                if (m_properties.TryGetValue(name, out value))
                    foreach (var owner in value as List<IsmObject> ?? new List<IsmObject> { (IsmObject)value })
                        yield return owner;
            }
        }
    }

    internal sealed partial class Model : IIsmModel
    {
        // Elevations and points closer than this (in metres) are the same.
        internal const double Tolerance = 0.001;
        internal readonly Api m_api;
        readonly List<IsmObject> m_objects = new List<IsmObject>();

        internal Model(Api api) { m_api = api; }

        public IIsmSubStructure ActiveSubStructure { get; set; }

        /// <summary>
        /// Adds a new object under the given id, or a new one when it is null; an object other than a
        /// substructure created while a substructure is active is assigned to it.
        /// </summary>
        internal T Add<T>(T ismObject, string id) where T : IsmObject
        {
            if (id != null && FindObject(id) != null)
                throw new ArgumentException("An object with id " + id + " is already in the model");
            ismObject.m_id = id ?? Guid.NewGuid().ToString();
            ismObject.m_model = this;
            ismObject.m_api = m_api;
            m_objects.Add(ismObject);
            var active = ActiveSubStructure as SubStructure;
            if (active != null && !(ismObject is SubStructure) && active.m_model == this)
                active.List("Objects").Add(ismObject);
            return ismObject;
        }

        public IIsmStory AddStory(string id) { return Add(new Story(), id); }
        public IIsmSubStructure AddSubStructure(string id) { return Add(new SubStructure(), id); }
        public IIsmConcrete AddConcrete(string id) { return Add(new Concrete(), id); }
        public IIsmRebarMaterial AddRebarMaterial(string id) { return Add(new RebarMaterial(), id); }
        public IIsmParametricSection AddParametricSection(string id, IsmParametricShapeKind shapeKind)
        {
            var section = Add(new ParametricSection(), id);
            section.SetProperty("ShapeKind", shapeKind);
            return section;
        }
        public IIsmCurveMember AddCurveMember(string id) { return Add(new CurveMember(), id); }
        public IIsmSurfaceMember AddSurfaceMember(string id) { return Add(new SurfaceMember(), id); }
        public IIsmLoadCase AddLoadCase(string id) { return Add(new LoadCase(), id); }

        public IIsmObject FindObject(string id) { return m_objects.FirstOrDefault(o => o.m_id == id); }
        public IIsmStory FindStory(string id) { return FindObject(id) as IIsmStory; }
        public IIsmSubStructure FindSubStructure(string id) { return FindObject(id) as IIsmSubStructure; }

        /// <summary>
        /// Removes the object. Objects that depend on it (owned through SurfaceMember, Member, LoadCase, or
        /// a Members list that becomes empty) are removed with it; other references to it are cleared.
        /// </summary>
        public void RemoveObject(IIsmObject ismObject)
        {
            var removed = ismObject as IsmObject;
            if (removed == null || removed.m_model != this)
                return;
            m_objects.Remove(removed);
            removed.m_model = null;
            if (ActiveSubStructure == removed)
                ActiveSubStructure = null;
            foreach (var other in m_objects.ToList())
            {
                if (other.m_model != this)
                    continue;
                foreach (var property in other.m_properties.ToList())
                {
                    var list = property.Value as List<IsmObject>;
                    bool emptied = list != null && list.Remove(removed) && list.Count == 0;
                    if ((property.Value == removed || emptied) && IsmObject.Owners.Contains(property.Key))
                    {
                        RemoveObject(other);
                        break;
                    }
                    if (property.Value == removed)
                        other.m_properties.Remove(property.Key);
                }
            }
        }

        void RemoveUnused<T>()
        {
            foreach (var unused in m_objects.OfType<T>().Cast<IsmObject>().Where(o => !m_objects.Any(other => other.m_properties.Values.Contains(o))).ToList())
                RemoveObject(unused);
        }
        public void RemoveUnusedConcretes() { RemoveUnused<Concrete>(); }
        public void RemoveUnusedRebarMaterials() { RemoveUnused<RebarMaterial>(); }
        public void RemoveUnusedSections() { RemoveUnused<ParametricSection>(); }

        /// <summary>
        /// Builds the nodes where members meet. Candidate points are the ends of curve members and the
        /// boundary corners of surface members; candidates within the tolerances (api length units) of a
        /// node join it. A member meets a node that lies on its location line or on its surface region.
        /// </summary>
        public void FixNodes(int horizontalTolerance, int verticalTolerance, int minimumMemberCount)
        {
            double h = horizontalTolerance * m_api.Units.LengthFactor, v = verticalTolerance * m_api.Units.LengthFactor;
            var members = m_objects.OfType<Member>().Where(m => m.Points().Count > 0).ToList();
            var locations = new List<Point3D>();
            foreach (var member in members)
            {
                var points = member.Points();
                foreach (var p in member is CurveMember ? new[] { points[0], points[points.Count - 1] } : points.ToArray())
                    if (!locations.Any(q => Math.Sqrt((q.X - p.X) * (q.X - p.X) + (q.Y - p.Y) * (q.Y - p.Y)) <= h && Math.Abs(q.Z - p.Z) <= v))
                        locations.Add(p);
            }
            foreach (var location in locations)
            {
                var meeting = members.Where(m => m.Meets(location, Math.Max(h, v))).ToList();
                if (meeting.Count < minimumMemberCount)
                    continue;
                var node = Add(new Node(), null);
                node.m_properties["Location"] = location;
                node.List("Members").AddRange(meeting);
            }
        }

        List<IIsmObject> Objects() { return m_objects.Cast<IIsmObject>().ToList(); }
        IList<T> All<T>() { return m_objects.OfType<T>().ToList(); }
        public IList<IIsmObject> GetObjects() { return Objects(); }
        public IList<IIsmStory> GetStories() { return All<IIsmStory>(); }
        public IList<IIsmSubStructure> GetSubStructures() { return All<IIsmSubStructure>(); }
        public IList<IIsmNode> GetNodes() { return All<IIsmNode>(); }
        public IList<IIsmConcrete> GetConcretes() { return All<IIsmConcrete>(); }
        public IList<IIsmCurveMember> GetCurveMembers() { return All<IIsmCurveMember>(); }
        public IList<IIsmSurfaceMember> GetSurfaceMembers() { return All<IIsmSurfaceMember>(); }
        public IList<IIsmLoadCase> GetLoadCases() { return All<IIsmLoadCase>(); }
        public IList<IIsmAreaSurfaceRebar> GetAreaSurfaceRebars() { return All<IIsmAreaSurfaceRebar>(); }
        public IList<IIsmConcentratedSurfaceRebar> GetConcentratedSurfaceRebars() { return All<IIsmConcentratedSurfaceRebar>(); }
        public IList<IIsmCircleParallelRebar> GetCircleParallelRebars() { return All<IIsmCircleParallelRebar>(); }
        public IList<IIsmCustomParallelRebar> GetCustomParallelRebars() { return All<IIsmCustomParallelRebar>(); }
        public IList<IIsmGridParallelRebar> GetGridParallelRebars() { return All<IIsmGridParallelRebar>(); }
        public IList<IIsmLayerParallelRebar> GetLayerParallelRebars() { return All<IIsmLayerParallelRebar>(); }
        public IList<IIsmRectangleParallelRebar> GetRectangleParallelRebars() { return All<IIsmRectangleParallelRebar>(); }
        public IList<IIsmCircleTieRebar> GetCircleTieRebars() { return All<IIsmCircleTieRebar>(); }
        public IList<IIsmCustomPerpendicularRebar> GetCustomPerpendicularRebars() { return All<IIsmCustomPerpendicularRebar>(); }
        public IList<IIsmDiamondTieRebar> GetDiamondTieRebars() { return All<IIsmDiamondTieRebar>(); }
        public IList<IIsmLappedTopRectangleTieRebar> GetLappedTopRectangleTieRebars() { return All<IIsmLappedTopRectangleTieRebar>(); }
        public IList<IIsmOpenUTieRebar> GetOpenUTieRebars() { return All<IIsmOpenUTieRebar>(); }
        public IList<IIsmRectangleTieRebar> GetRectangleTieRebars() { return All<IIsmRectangleTieRebar>(); }
        public IList<IIsmSpiralTieRebar> GetSpiralTieRebars() { return All<IIsmSpiralTieRebar>(); }
        public IList<IIsmStraightPerpendicularRebar> GetStraightPerpendicularRebars() { return All<IIsmStraightPerpendicularRebar>(); }
    }
}
