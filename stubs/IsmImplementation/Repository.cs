// Stand-in for the repository files of the ISM implementation that IsmEntryPoint (002) loads. A repository
// is an XML file: one Object element per object (Kind, Id) with one Property element per property (Name,
// Type); values are in metres, newtons, kilograms and radians.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Ism.EntryPoint_1_0
{
    internal static class Repository
    {
        static readonly Dictionary<string, Func<IsmObject>> s_kinds = new Func<IsmObject>[]
        {
            () => new Story(), () => new SubStructure(), () => new Concrete(), () => new RebarMaterial(), () => new ParametricSection(),
            () => new CurveMember(), () => new SurfaceMember(), () => new SurfaceMemberModifier(), () => new SurfaceMemberOpening(),
            () => new Node(), () => new LoadCase(), () => new PointForceMemberLoad(), () => new CurveForceMemberLoad(),
            () => new SurfaceForceMemberLoad(), () => new OpenUTieRebar(), () => new RectangleTieRebar(), () => new StraightPerpendicularRebar(),
        }.ToDictionary(f => f().GetType().Name);

        internal static void Write(string path, Model model, string applicationName, string message)
        {
            var root = new XElement("IsmRepository", new XAttribute("Application", applicationName ?? ""), new XAttribute("Message", message ?? ""));
            foreach (IsmObject o in model.GetObjects())
            {
                var element = new XElement("Object", new XAttribute("Kind", o.GetType().Name), new XAttribute("Id", o.m_id));
                foreach (var property in o.m_properties)
                {
                    string type, text;
                    Format(property.Value, out type, out text);
                    element.Add(new XElement("Property", new XAttribute("Name", property.Key), new XAttribute("Type", type), text));
                }
                root.Add(element);
            }
            new XDocument(root).Save(path);
        }

        internal static Model Read(string path, Api api)
        {
            var model = new Model(api);
            var elements = XDocument.Load(path).Root.Elements("Object").ToList();
            foreach (var element in elements)
                model.Add(s_kinds[(string)element.Attribute("Kind")](), (string)element.Attribute("Id"));
            foreach (var element in elements)
            {
                var o = (IsmObject)model.FindObject((string)element.Attribute("Id"));
                foreach (var property in element.Elements("Property"))
                    o.m_properties[(string)property.Attribute("Name")] = Parse(model, (string)property.Attribute("Type"), property.Value.Trim());
                o.Snapshot();
            }
            return model;
        }

        static string Numbers(IEnumerable<Point3D> points)
        {
            return string.Join(" ", points.SelectMany(p => new[] { p.X, p.Y, p.Z }).Select(d => d.ToString("R", CultureInfo.InvariantCulture)));
        }

        static List<IIsmPoint3D> Points(string text)
        {
            var d = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToList();
            return Enumerable.Range(0, d.Count / 3).Select(i => (IIsmPoint3D)new Point3D(d[3 * i], d[3 * i + 1], d[3 * i + 2])).ToList();
        }

        static void Format(object value, out string type, out string text)
        {
            type = value.GetType().Name;
            text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is double)
                text = ((double)value).ToString("R", CultureInfo.InvariantCulture);
            else if (value is IsmObject)
            {
                type = "Ref";
                text = ((IsmObject)value).m_id;
            }
            else if (value is List<IsmObject>)
            {
                type = "Refs";
                text = string.Join(" ", ((List<IsmObject>)value).Select(o => o.m_id));
            }
            else if (value is Point3D)
                text = Numbers(new[] { (Point3D)value });
            else if (value is Curve3D)
                text = Numbers(((Curve3D)value).Points);
            else if (value is TrimmedSurface3D)
                text = ((TrimmedSurface3D)value).Boundary.GetType().Name + " " + Numbers(((TrimmedSurface3D)value).Boundary.Points);
        }

        static object Parse(Model model, string type, string text)
        {
            switch (type)
            {
                case "String": return text;
                case "Double": return double.Parse(text, CultureInfo.InvariantCulture);
                case "Int32": return int.Parse(text, CultureInfo.InvariantCulture);
                case "Boolean": return bool.Parse(text);
                case "Ref": return model.FindObject(text);
                case "Refs": return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(id => (IsmObject)model.FindObject(id)).ToList();
                case "Point3D": return Points(text)[0];
                case "LineSegment3D": return new LineSegment3D(Points(text));
                case "Polyline3D": return new Polyline3D(Points(text));
                case "TrimmedSurface3D":
                    int space = text.IndexOf(' ');
                    return new TrimmedSurface3D((Curve3D)Parse(model, text.Substring(0, space), text.Substring(space + 1)));
                default:
                    return Enum.Parse(typeof(IsmObjectType).Assembly.GetType(typeof(IsmObjectType).Namespace + "." + type, true), text);
            }
        }
    }
}
