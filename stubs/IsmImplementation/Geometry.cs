// Stand-in for the geometry of the ISM implementation that IsmEntryPoint (002) loads: points, line
// segments, polylines, arcs, planes and trimmed surfaces with real vector maths. Members that nothing in
// the project calls are in NotSupported.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Ism.EntryPoint_1_0
{
    internal sealed partial class Point2D : IIsmPoint2D
    {
        public Point2D(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public double DotProduct(IIsmPoint2D other) { return X * other.X + Y * other.Y; }
        internal Point2D Minus(IIsmPoint2D o) { return new Point2D(X - o.X, Y - o.Y); }
        internal double Magnitude() { return Math.Sqrt(X * X + Y * Y); }
        public override bool Equals(object obj) { var o = obj as IIsmPoint2D; return o != null && o.X == X && o.Y == Y; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() << 1); }
        public override string ToString() { return "(" + X + ", " + Y + ")"; }
    }

    internal sealed partial class Point3D : IIsmPoint3D
    {
        public Point3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        internal static Point3D Of(IIsmPoint3D p) { return p == null ? null : p as Point3D ?? new Point3D(p.X, p.Y, p.Z); }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public IIsmPoint3D Plus(IIsmPoint3D o) { return new Point3D(X + o.X, Y + o.Y, Z + o.Z); }
        public IIsmPoint3D Minus(IIsmPoint3D o) { return new Point3D(X - o.X, Y - o.Y, Z - o.Z); }
        public IIsmPoint3D Times(double f) { return new Point3D(X * f, Y * f, Z * f); }
        public double DotProduct(IIsmPoint3D o) { return X * o.X + Y * o.Y + Z * o.Z; }
        public IIsmPoint3D CrossProduct(IIsmPoint3D o) { return new Point3D(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X); }
        public double Magnitude() { return Math.Sqrt(DotProduct(this)); }
        public IIsmPoint3D UnitVector()
        {
            double m = Magnitude();
            if (m == 0.0)
                throw new InvalidOperationException("A zero vector has no unit vector");
            return Times(1.0 / m);
        }
        internal Point3D Scaled(double f) { return (Point3D)Times(f); }
        internal double DistanceTo(IIsmPoint3D o) { return Minus(o).Magnitude(); }
        public override bool Equals(object obj) { var o = obj as IIsmPoint3D; return o != null && o.X == X && o.Y == Y && o.Z == Z; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() << 1) ^ (Z.GetHashCode() << 2); }
        public override string ToString() { return "(" + X + ", " + Y + ", " + Z + ")"; }
    }

    /// <summary>
    /// A 2D curve through its points; arcs compute theirs.
    /// </summary>
    internal abstract partial class Curve2D : IIsmCurve2D
    {
        internal abstract IList<Point2D> Points { get; }
        public abstract IsmCurve2DType CurveType { get; }
        public IIsmPoint2D StartPoint { get { return Points[0]; } }
        public IIsmPoint2D EndPoint { get { return Points[Points.Count - 1]; } }
        public IIsmPoint2D StartDirection
        {
            get { var d = Points[1].Minus(Points[0]); return new Point2D(d.X / d.Magnitude(), d.Y / d.Magnitude()); }
        }
        public double Length
        {
            get { double l = 0; for (int i = 1; i < Points.Count; i++) l += Points[i].Minus(Points[i - 1]).Magnitude(); return l; }
        }
        public IIsmPolyline2D ToPolyline(double maxError) { return new Polyline2D(Points); }
        public bool Equals(IIsmCurve2D other, double proportionalTolerance, double absoluteTolerance)
        {
            var o = other as Curve2D;
            if (o == null || o.CurveType != CurveType || o.Points.Count != Points.Count)
                return false;
            double tol = Math.Max(absoluteTolerance, proportionalTolerance * Length);
            for (int i = 0; i < Points.Count; i++)
                if (Points[i].Minus(o.Points[i]).Magnitude() > tol)
                    return false;
            return true;
        }
    }

    internal sealed partial class LineSegment2D : Curve2D, IIsmLineSegment2D
    {
        readonly Point2D[] m_points;
        public LineSegment2D(IIsmPoint2D p0, IIsmPoint2D p1) { m_points = new[] { new Point2D(p0.X, p0.Y), new Point2D(p1.X, p1.Y) }; }
        internal override IList<Point2D> Points { get { return m_points; } }
        public override IsmCurve2DType CurveType { get { return IsmCurve2DType.eLineSegment; } }
        public IIsmPoint2D Vector() { return m_points[1].Minus(m_points[0]); }
        /// <summary>
        /// Position of the point projected on the line: 0 at the start, 1 at the end.
        /// </summary>
        public double Ratio(IIsmPoint2D point)
        {
            var v = m_points[1].Minus(m_points[0]);
            return v.DotProduct(new Point2D(point.X, point.Y).Minus(m_points[0])) / v.DotProduct(v);
        }
    }

    internal sealed partial class Polyline2D : Curve2D, IIsmPolyline2D
    {
        readonly List<Point2D> m_points;
        public Polyline2D(IEnumerable<IIsmPoint2D> points) { m_points = points.Select(p => new Point2D(p.X, p.Y)).ToList(); }
        internal override IList<Point2D> Points { get { return m_points; } }
        public override IsmCurve2DType CurveType { get { return IsmCurve2DType.ePolyline; } }
        public int PointCount { get { return m_points.Count; } }
        public IIsmPoint2D Point(int index) { return m_points[index]; }
    }

    internal sealed partial class CircularArc2D : Curve2D, IIsmCircularArc2D
    {
        readonly double m_angleFactor;
        public CircularArc2D(IIsmPoint2D center, double radius, double startAngle, double sweepAngle, double angleFactor)
        {
            Center = center; Radius = radius; m_angleFactor = angleFactor;
            StartAngle = startAngle / angleFactor; SweepAngle = sweepAngle / angleFactor;
        }
        public IIsmPoint2D Center { get; }
        public double Radius { get; }
        /// <summary>
        /// The angles are in the api's angle unit, relative to the X axis.
        /// </summary>
        public double StartAngle { get; }
        public double SweepAngle { get; }
        internal override IList<Point2D> Points
        {
            get
            {
                var points = new List<Point2D>();
                for (int i = 0; i <= 64; i++)
                {
                    double a = (StartAngle + SweepAngle * i / 64) * m_angleFactor;
                    points.Add(new Point2D(Center.X + Radius * Math.Cos(a), Center.Y + Radius * Math.Sin(a)));
                }
                return points;
            }
        }
        public override IsmCurve2DType CurveType { get { return IsmCurve2DType.eCircularArc; } }
    }

    /// <summary>
    /// A 3D curve through its control points.
    /// </summary>
    internal abstract partial class Curve3D : IIsmCurve3D
    {
        protected readonly List<Point3D> m_points;
        protected Curve3D(IEnumerable<IIsmPoint3D> points) { m_points = points.Select(Point3D.Of).ToList(); }
        internal static Curve3D Of(IIsmCurve3D c) { return c == null ? null : c as Curve3D ?? new Polyline3D(c.ControlPoints()); }
        internal IList<Point3D> Points { get { return m_points; } }
        internal abstract Curve3D Make(IEnumerable<IIsmPoint3D> points);
        public abstract IsmCurve3DType CurveType { get; }
        public IIsmPoint3D StartPoint { get { return m_points[0]; } }
        public IIsmPoint3D EndPoint { get { return m_points[m_points.Count - 1]; } }
        public IIsmPoint3D StartDirection { get { return m_points[1].Minus(m_points[0]).UnitVector(); } }
        public double Length
        {
            get { double l = 0; for (int i = 1; i < m_points.Count; i++) l += m_points[i].DistanceTo(m_points[i - 1]); return l; }
        }
        public int ControlPointCount { get { return m_points.Count; } }
        public IIsmPoint3D ControlPoint(int index) { return m_points[index]; }
        public IList<IIsmPoint3D> ControlPoints() { return m_points.Cast<IIsmPoint3D>().ToList(); }
        public IIsmPolyline3D ToPolyline(double maxError) { return new Polyline3D(m_points); }
        public IIsmCurve3D Reversed() { return Make(Enumerable.Reverse(m_points)); }
        public IIsmCurve3D Offset(IIsmPoint3D distance) { return Make(m_points.Select(p => p.Plus(distance))); }
        public IIsmCurve3D Scaled(double scaleFactor) { return Make(m_points.Select(p => p.Times(scaleFactor))); }
        public bool IsPlanar(double tolerance)
        {
            var n = Geometry.Normal(m_points);
            return m_points.All(p => Math.Abs(p.Minus(m_points[0]).DotProduct(n)) <= tolerance);
        }
        public bool Equals(IIsmCurve3D other, double proportionalTolerance, double absoluteTolerance)
        {
            var o = other as Curve3D;
            if (o == null || o.CurveType != CurveType || o.m_points.Count != m_points.Count)
                return false;
            double tol = Math.Max(absoluteTolerance, proportionalTolerance * Length);
            for (int i = 0; i < m_points.Count; i++)
                if (m_points[i].DistanceTo(o.m_points[i]) > tol)
                    return false;
            return true;
        }
    }

    internal sealed partial class LineSegment3D : Curve3D, IIsmLineSegment3D
    {
        public LineSegment3D(IEnumerable<IIsmPoint3D> points) : base(points) { }
        internal override Curve3D Make(IEnumerable<IIsmPoint3D> points) { return new LineSegment3D(points); }
        public override IsmCurve3DType CurveType { get { return IsmCurve3DType.Line; } }
        public IIsmPoint3D Vector() { return m_points[1].Minus(m_points[0]); }
        public IIsmPoint3D UnitVector() { return Vector().UnitVector(); }
        IIsmLineSegment3D IIsmLineSegment3D.Reversed() { return (IIsmLineSegment3D)Reversed(); }
        IIsmLineSegment3D IIsmLineSegment3D.Offset(IIsmPoint3D distance) { return (IIsmLineSegment3D)Offset(distance); }
        IIsmLineSegment3D IIsmLineSegment3D.Scaled(double scaleFactor) { return (IIsmLineSegment3D)Scaled(scaleFactor); }
    }

    internal sealed partial class Polyline3D : Curve3D, IIsmPolyline3D
    {
        public Polyline3D(IEnumerable<IIsmPoint3D> points) : base(points) { }
        internal override Curve3D Make(IEnumerable<IIsmPoint3D> points) { return new Polyline3D(points); }
        public override IsmCurve3DType CurveType { get { return IsmCurve3DType.Polyline; } }
        public int PointCount { get { return m_points.Count; } }
        public IIsmPoint3D Point(int index) { return m_points[index]; }
    }

    internal sealed partial class Plane3D : IIsmPlane3D
    {
        public Plane3D(IIsmPoint3D origin, IIsmPoint3D normal) { Origin = origin; NormalVector = normal; }
        internal IIsmPoint3D Origin { get; }
        public IIsmPoint3D NormalVector { get; }
    }

    /// <summary>
    /// The location of a surface member: its plane, trimmed by the boundary.
    /// </summary>
    internal sealed partial class TrimmedSurface3D : IIsmTrimmedSurface3D
    {
        public TrimmedSurface3D(Curve3D boundary) { Boundary = boundary; }
        internal Curve3D Boundary { get; }
        public IIsmSurface3D Surface { get { return new Plane3D(Boundary.StartPoint, Geometry.Normal(Boundary.Points)); } }
    }

    internal sealed partial class Surface2D : IIsmSurface2D
    {
        public Surface2D(IIsmCurve2D perimeter) { Perimeter = perimeter; }
        public IsmShape2DType ShapeType { get { return IsmShape2DType.eSurface; } }
        public IIsmCurve2D Perimeter { get; }
    }

    internal static class Geometry
    {
        /// <summary>
        /// Unit normal of the plane through the points (Newell's method). Points on one line give the
        /// horizontal normal of the vertical plane through them; a single point gives +Z.
        /// </summary>
        internal static IIsmPoint3D Normal(IList<Point3D> p)
        {
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < p.Count; i++)
            {
                Point3D a = p[i], b = p[(i + 1) % p.Count];
                x += (a.Y - b.Y) * (a.Z + b.Z);
                y += (a.Z - b.Z) * (a.X + b.X);
                z += (a.X - b.X) * (a.Y + b.Y);
            }
            var n = new Point3D(x, y, z);
            if (n.Magnitude() > 1e-12 * Math.Max(1.0, p.Max(q => q.DistanceTo(p[0])) * p.Max(q => q.DistanceTo(p[0]))))
                return n.UnitVector();
            var far = p.OrderBy(q => q.DistanceTo(p[0])).Last();
            var d = far.Minus(p[0]);
            var h = d.CrossProduct(new Point3D(0, 0, 1));
            return h.Magnitude() > 0 ? h.UnitVector() : new Point3D(0, 0, 1);
        }

        /// <summary>
        /// Whether the point lies on the region that a planar boundary closes, within the tolerance.
        /// </summary>
        internal static bool OnRegion(IList<Point3D> boundary, IIsmPoint3D point, double tolerance)
        {
            var n = Normal(boundary);
            if (Math.Abs(point.Minus(boundary[0]).DotProduct(n)) > tolerance)
                return false;
            if (boundary.Count < 3 || OnCurve(boundary, point, tolerance))
                return OnCurve(boundary, point, tolerance);
            // Even-odd test in the coordinate plane that the region's normal is closest to.
            int drop = Math.Abs(n.Z) >= Math.Abs(n.X) && Math.Abs(n.Z) >= Math.Abs(n.Y) ? 2 : Math.Abs(n.Y) >= Math.Abs(n.X) ? 1 : 0;
            Func<IIsmPoint3D, double> u = q => drop == 0 ? q.Y : q.X, v = q => drop == 2 ? q.Y : q.Z;
            bool inside = false;
            for (int i = 0, j = boundary.Count - 1; i < boundary.Count; j = i++)
            {
                double ui = u(boundary[i]), vi = v(boundary[i]), uj = u(boundary[j]), vj = v(boundary[j]);
                if ((vi > v(point)) != (vj > v(point)) && u(point) < (uj - ui) * (v(point) - vi) / (vj - vi) + ui)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// Whether the point lies on the chain of segments through the points, within the tolerance.
        /// </summary>
        internal static bool OnCurve(IList<Point3D> points, IIsmPoint3D point, double tolerance)
        {
            if (points.Count == 1)
                return points[0].DistanceTo(point) <= tolerance;
            for (int i = 1; i < points.Count; i++)
            {
                var d = points[i].Minus(points[i - 1]);
                double len2 = d.DotProduct(d);
                double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, point.Minus(points[i - 1]).DotProduct(d) / len2));
                if (points[i - 1].Plus(d.Times(t)).Minus(point).Magnitude() <= tolerance)
                    return true;
            }
            return false;
        }
    }

    internal sealed partial class GeometryApi : IIsmGeometryApi
    {
        public IIsmPoint2D NewPoint2D(double x, double y) { return new Point2D(x, y); }
        public IIsmLineSegment2D NewLineSegment2D(double x0, double y0, double x1, double y1) { return new LineSegment2D(new Point2D(x0, y0), new Point2D(x1, y1)); }
        public IIsmLineSegment2D NewLineSegment2D(IIsmPoint2D point0, IIsmPoint2D point1) { return new LineSegment2D(point0, point1); }
        public IIsmPolyline2D NewPolyline2D(double[] x, double[] y) { return new Polyline2D(x.Select((xi, i) => (IIsmPoint2D)new Point2D(xi, y[i]))); }
        public IIsmPolyline2D NewPolyline2D(IIsmPoint2D[] points) { return new Polyline2D(points); }
        public IIsmPoint3D NewPoint3D(double x, double y, double z) { return new Point3D(x, y, z); }
        public IIsmLineSegment3D NewLineSegment3D(double x0, double y0, double z0, double x1, double y1, double z1)
        {
            return new LineSegment3D(new IIsmPoint3D[] { new Point3D(x0, y0, z0), new Point3D(x1, y1, z1) });
        }
        public IIsmLineSegment3D NewLineSegment3D(IIsmPoint3D point0, IIsmPoint3D point1) { return new LineSegment3D(new[] { point0, point1 }); }
        public IIsmPolyline3D NewPolyline3D(double[] x, double[] y, double[] z) { return new Polyline3D(x.Select((xi, i) => (IIsmPoint3D)new Point3D(xi, y[i], z[i]))); }
        public IIsmPolyline3D NewPolyline3D(IIsmPoint3D[] points) { return new Polyline3D(points); }
        public IIsmPolyline3D NewClosedPolyline3D(double[] x, double[] y, double[] z) { return NewClosedPolyline3D(NewPolyline3D(x, y, z).ControlPoints().ToArray()); }
        /// <summary>
        /// A closed polyline ends where it starts: the first point is repeated at the end unless it is there.
        /// </summary>
        public IIsmPolyline3D NewClosedPolyline3D(IIsmPoint3D[] points)
        {
            var list = points.ToList();
            if (!list[0].Equals(list[list.Count - 1]))
                list.Add(list[0]);
            return new Polyline3D(list);
        }
    }
}
