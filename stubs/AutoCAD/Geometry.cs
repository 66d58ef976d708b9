// Stand-in for the drawing-database runtime: the geometry types (points, vectors, matrices and
// 2D curves) that the Concept module's drawing import uses, with their real maths.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        private readonly double m_x;
        private readonly double m_y;

        public Point2d(double x, double y)
        {
            m_x = x;
            m_y = y;
        }

        public double X { get { return m_x; } }
        public double Y { get { return m_y; } }

        public override string ToString()
        {
            return "(" + m_x + "," + m_y + ")";
        }
    }

    public struct Point3d
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_z;

        public Point3d(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        public double X { get { return m_x; } }
        public double Y { get { return m_y; } }
        public double Z { get { return m_z; } }

        /// <summary>
        /// Returns the point multiplied by the matrix as a column (x, y, z, 1), divided by the
        /// resulting weight; the point itself is unchanged.
        /// </summary>
        public Point3d TransformBy(Matrix3d leftSide)
        {
            double[] p = { m_x, m_y, m_z, 1.0 };
            double[] r = new double[4];
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                    r[row] += leftSide[row, col] * p[col];
            return new Point3d(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
        }

        public override string ToString()
        {
            return "(" + m_x + "," + m_y + "," + m_z + ")";
        }
    }

    public struct Vector3d
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_z;

        public Vector3d(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        public double X { get { return m_x; } }
        public double Y { get { return m_y; } }
        public double Z { get { return m_z; } }

        internal Vector3d Cross(Vector3d v)
        {
            return new Vector3d(m_y * v.m_z - m_z * v.m_y, m_z * v.m_x - m_x * v.m_z, m_x * v.m_y - m_y * v.m_x);
        }

        internal Vector3d Normal()
        {
            double length = Math.Sqrt(m_x * m_x + m_y * m_y + m_z * m_z);
            return new Vector3d(m_x / length, m_y / length, m_z / length);
        }
    }

    /// <summary>
    /// A 4x4 transform acting on column vectors, stored row by row.
    /// </summary>
    public unsafe struct Matrix3d
    {
        private fixed double m_elements[16];

        public double this[int row, int column]
        {
            get { return m_elements[row * 4 + column]; }
            private set { m_elements[row * 4 + column] = value; }
        }

        public static Matrix3d Identity
        {
            get
            {
                Matrix3d m = new Matrix3d();
                for (int i = 0; i < 4; i++)
                    m[i, i] = 1.0;
                return m;
            }
        }

        public static Matrix3d Displacement(Vector3d vector)
        {
            Matrix3d m = Identity;
            m[0, 3] = vector.X;
            m[1, 3] = vector.Y;
            m[2, 3] = vector.Z;
            return m;
        }

        /// <summary>
        /// Maps coordinates in the plane through the origin with the given normal to world
        /// coordinates. The plane's X axis follows the arbitrary axis rule of drawing object
        /// coordinate systems: near the world Z axis it is world Y x normal, else world Z x normal.
        /// </summary>
        public static Matrix3d PlaneToWorld(Vector3d normal)
        {
            Vector3d zAxis = normal.Normal();
            const double limit = 1.0 / 64.0;
            Vector3d xAxis = (Math.Abs(zAxis.X) < limit && Math.Abs(zAxis.Y) < limit)
                ? new Vector3d(0.0, 1.0, 0.0).Cross(zAxis).Normal()
                : new Vector3d(0.0, 0.0, 1.0).Cross(zAxis).Normal();
            Vector3d yAxis = zAxis.Cross(xAxis).Normal();
            Matrix3d m = Identity;
            Vector3d[] axes = { xAxis, yAxis, zAxis };
            for (int col = 0; col < 3; col++)
            {
                m[0, col] = axes[col].X;
                m[1, col] = axes[col].Y;
                m[2, col] = axes[col].Z;
            }
            return m;
        }

        /// <summary>
        /// The product applies right first, then left.
        /// </summary>
        public static Matrix3d operator *(Matrix3d left, Matrix3d right)
        {
            Matrix3d m = new Matrix3d();
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < 4; k++)
                        sum += left[row, k] * right[k, col];
                    m[row, col] = sum;
                }
            return m;
        }
    }

    public struct Interval
    {
        private readonly double m_lowerBound;
        private readonly double m_upperBound;

        public Interval(double lowerBound, double upperBound)
        {
            m_lowerBound = lowerBound;
            m_upperBound = upperBound;
        }

        public double LowerBound { get { return m_lowerBound; } }
        public double UpperBound { get { return m_upperBound; } }
    }

    public class PointOnCurve2d
    {
        public PointOnCurve2d(Curve2d curve, double parameter)
        {
            Curve = curve;
            Parameter = parameter;
            Point = curve.EvaluatePoint(parameter);
        }

        public Curve2d Curve { get; private set; }
        public double Parameter { get; private set; }
        public Point2d Point { get; private set; }
    }

    public abstract class Curve2d
    {
        public abstract Interval GetInterval();

        public abstract Point2d EvaluatePoint(double parameter);

        /// <summary>
        /// Points from fromParameter to toParameter whose chords stay within approxEps of the
        /// curve. A straight curve needs only its two ends.
        /// </summary>
        public virtual PointOnCurve2d[] GetSamplePoints(double fromParameter, double toParameter, double approxEps)
        {
            return new[] { new PointOnCurve2d(this, fromParameter), new PointOnCurve2d(this, toParameter) };
        }
    }

    /// <summary>
    /// A straight curve through two points: the parameter is 0 at the first point and 1 at the
    /// second; each kind bounds it differently.
    /// </summary>
    public abstract class LinearEntity2d : Curve2d
    {
        private readonly Point2d m_point1;
        private readonly Point2d m_point2;

        protected LinearEntity2d(Point2d point1, Point2d point2)
        {
            m_point1 = point1;
            m_point2 = point2;
        }

        public override Point2d EvaluatePoint(double parameter)
        {
            return new Point2d(m_point1.X + (m_point2.X - m_point1.X) * parameter, m_point1.Y + (m_point2.Y - m_point1.Y) * parameter);
        }
    }

    public class Line2d : LinearEntity2d
    {
        public Line2d(Point2d point1, Point2d point2) : base(point1, point2) { }

        public override Interval GetInterval()
        {
            return new Interval(double.NegativeInfinity, double.PositiveInfinity);
        }
    }

    public class Ray2d : LinearEntity2d
    {
        public Ray2d(Point2d startPoint, Point2d throughPoint) : base(startPoint, throughPoint) { }

        public override Interval GetInterval()
        {
            return new Interval(0.0, double.PositiveInfinity);
        }
    }

    public class LineSegment2d : LinearEntity2d
    {
        public LineSegment2d(Point2d startPoint, Point2d endPoint) : base(startPoint, endPoint) { }

        public Point2d StartPoint { get { return EvaluatePoint(0.0); } }
        public Point2d EndPoint { get { return EvaluatePoint(1.0); } }

        public override Interval GetInterval()
        {
            return new Interval(0.0, 1.0);
        }
    }

    /// <summary>
    /// Curves joined end to end. Its parameter runs through each sub-curve's interval in turn,
    /// starting at 0.
    /// </summary>
    public class CompositeCurve2d : Curve2d
    {
        private readonly Curve2d[] m_curves;

        public CompositeCurve2d(Curve2d[] curves)
        {
            m_curves = (Curve2d[])curves.Clone();
        }

        public Curve2d[] GetCurves()
        {
            return (Curve2d[])m_curves.Clone();
        }

        public override Interval GetInterval()
        {
            double length = 0.0;
            foreach (Curve2d curve in m_curves)
                length += curve.GetInterval().UpperBound - curve.GetInterval().LowerBound;
            return new Interval(0.0, length);
        }

        public override Point2d EvaluatePoint(double parameter)
        {
            double start = 0.0;
            for (int i = 0; i < m_curves.Length; i++)
            {
                Interval range = m_curves[i].GetInterval();
                double end = start + range.UpperBound - range.LowerBound;
                if (parameter <= end || i == m_curves.Length - 1)
                    return m_curves[i].EvaluatePoint(range.LowerBound + parameter - start);
                start = end;
            }
            throw new InvalidOperationException("The composite curve has no curves.");
        }

        public override PointOnCurve2d[] GetSamplePoints(double fromParameter, double toParameter, double approxEps)
        {
            List<PointOnCurve2d> points = new List<PointOnCurve2d>();
            double start = 0.0;
            foreach (Curve2d curve in m_curves)
            {
                Interval range = curve.GetInterval();
                double end = start + range.UpperBound - range.LowerBound;
                if (end >= fromParameter && start <= toParameter)
                {
                    double shift = range.LowerBound - start;
                    foreach (PointOnCurve2d point in curve.GetSamplePoints(Math.Max(start, fromParameter) + shift, Math.Min(end, toParameter) + shift, approxEps))
                    {
                        // A joint is shared by two sub-curves and is kept once.
                        if (points.Count > 0 && points[points.Count - 1].Parameter == point.Parameter - shift)
                            continue;
                        points.Add(new PointOnCurve2d(this, point.Parameter - shift));
                    }
                }
                start = end;
            }
            return points.ToArray();
        }
    }

    // Held by the module only through GC handles.
    public class NurbCurve2d { }
    public class Curve2dCollection { }
    public class Point3dCollection { }
    public class DoubleCollection { }
    public class KnotCollection { }
    public class Plane { }
}
