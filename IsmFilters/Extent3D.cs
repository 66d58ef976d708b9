using System;
using System.Linq;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Concept
{
  /// <summary>
  /// Axis-aligned 3D box whose MinPoint holds the smallest X, Y and Z and MaxPoint the largest,
  /// whichever corners were passed in.
  /// </summary>
  public class Extent3D
  {
    protected IIsmPoint3D m_minPt;
    protected IIsmPoint3D m_maxPt;

    public Extent3D(IIsmPoint3D ptA, IIsmPoint3D ptB)
    {
      IIsmApi api = IsmEntryPoint.GetIsmApi();
      m_minPt = api.GeometryApi.NewPoint3D(Math.Min(ptA.X, ptB.X), Math.Min(ptA.Y, ptB.Y), Math.Min(ptA.Z, ptB.Z));
      m_maxPt = api.GeometryApi.NewPoint3D(Math.Max(ptA.X, ptB.X), Math.Max(ptA.Y, ptB.Y), Math.Max(ptA.Z, ptB.Z));
    }
    public Extent3D(double x0, double y0, double z0, double x1, double y1, double z1)
    {
      IIsmApi api = IsmEntryPoint.GetIsmApi();
      m_minPt = api.GeometryApi.NewPoint3D(Math.Min(x0, x1), Math.Min(y0, y1), Math.Min(z0, z1));
      m_maxPt = api.GeometryApi.NewPoint3D(Math.Max(x0, x1), Math.Max(y0, y1), Math.Max(z0, z1));
    }

    /// <summary>
    /// Handy method that will receive wither one of two potentially-null Extent3D references.  If the first argument is null, the second is returned (even if that's null, too).
    /// </summary>
    public static Extent3D Union(Extent3D extA, Extent3D extB)
    {
      // Null stands for no extent yet, so a running total can start from null and union points in.
      if (extA == null)
        return extB;
      return extA.Union(extB);
    }

    public Extent3D Union(Extent3D other)
    {
      // Returns this instance rather than a copy when there is nothing to merge.
      if (other == null)
        return this;
      // Return the innermost extent that contains both extents.
      return new Extent3D(Math.Min(this.MinPoint.X, other.MinPoint.X), Math.Min(this.MinPoint.Y, other.MinPoint.Y), Math.Min(this.MinPoint.Z, other.MinPoint.Z),
        Math.Max(this.MaxPoint.X, other.MaxPoint.X), Math.Max(this.MaxPoint.Y, other.MaxPoint.Y), Math.Max(this.MaxPoint.Z, other.MaxPoint.Z));
    }

    public IIsmPoint3D MinPoint { get { return m_minPt; } }
    public IIsmPoint3D MaxPoint { get { return m_maxPt; } }
    /// <summary>
    /// The average of the two corners; (0,0,0) and (4,2,6) give (2,1,3).
    /// </summary>
    public IIsmPoint3D MidPoint { get { return m_minPt.Plus(m_maxPt).Times(0.5); } }
  }
}
