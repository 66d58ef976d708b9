/*
 * Represents an axis-aligned 2D rectangle by its min and max corners, each created through the ISM
 * geometry API. The public constructors sort coordinates per axis, so the min corner lies at or
 * below the max corner on both axes. Union and AddPoint return an enclosing extent and leave this
 * one unchanged.
 */
using System;
using System.Linq;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Concept
{
  public class Extent2D
  {
    protected IIsmPoint2D m_minPt;
    protected IIsmPoint2D m_maxPt;

    /// <summary>
    /// Used only by Union and AddPoint, which set both corners right after creating the empty
    /// object.
    /// </summary>
    private Extent2D()
    {
    }
    public Extent2D(IIsmPoint2D ptA, IIsmPoint2D ptB)
    {
      IIsmApi api = IsmEntryPoint.GetIsmApi();
      // Each axis is sorted on its own, so corners (3,1) and (1,4) give min (1,1) and max (3,4).
      m_minPt = api.GeometryApi.NewPoint2D(Math.Min(ptA.X, ptB.X), Math.Min(ptA.Y, ptB.Y));
      m_maxPt = api.GeometryApi.NewPoint2D(Math.Max(ptA.X, ptB.X), Math.Max(ptA.Y, ptB.Y));
    }
    public Extent2D(double x0, double y0, double x1, double y1)
    {
      IIsmApi api = IsmEntryPoint.GetIsmApi();
      m_minPt = api.GeometryApi.NewPoint2D(Math.Min(x0, x1), Math.Min(y0, y1));
      m_maxPt = api.GeometryApi.NewPoint2D(Math.Max(x0, x1), Math.Max(y0, y1));
    }

    public IIsmPoint2D MinPoint { get { return m_minPt; } }
    public IIsmPoint2D MaxPoint { get { return m_maxPt; } }

    public double Top { get { return m_maxPt.Y; } }
    public double Bottom { get { return m_minPt.Y; } }
    public double Left { get { return m_minPt.X; } }
    public double Right { get { return m_maxPt.X; } }

    public Extent2D Union(Extent2D other)
    {
      // Return the innermost extent that contains both extents.
      Extent2D newExt = new Extent2D();
      IIsmApi api = IsmEntryPoint.GetIsmApi();
      newExt.m_minPt = api.GeometryApi.NewPoint2D(Math.Min(this.m_minPt.X, other.m_minPt.X), Math.Min(this.m_minPt.Y, other.m_minPt.Y));
      newExt.m_maxPt = api.GeometryApi.NewPoint2D(Math.Max(this.m_maxPt.X, other.m_maxPt.X), Math.Max(this.m_maxPt.Y, other.m_maxPt.Y));
      return newExt;
    }

    public Extent2D AddPoint(IIsmPoint2D newPoint)
    {
      return AddPoint(newPoint.X, newPoint.Y);
    }
    public Extent2D AddPoint(double x, double y)
    {
      if (Left <= x && x <= Right && Bottom <= y && y <= Top)  // Point is contained: Don't create new extent.
      {
        return this;
      }
      // Return the innermost extent that contains this extent and the point.
      Extent2D newExt = new Extent2D();
      IIsmApi api = IsmEntryPoint.GetIsmApi();
      // Only the axes where the point lies outside grow: extent (0,0)-(2,2) with point (5,1)
      // becomes (0,0)-(5,2).
      newExt.m_minPt = api.GeometryApi.NewPoint2D(Math.Min(this.m_minPt.X, x), Math.Min(this.m_minPt.Y, y));
      newExt.m_maxPt = api.GeometryApi.NewPoint2D(Math.Max(this.m_maxPt.X, x), Math.Max(this.m_maxPt.Y, y));
      return newExt;
    }
  }
}
