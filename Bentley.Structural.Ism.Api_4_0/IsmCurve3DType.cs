namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Kind of a 3D curve; tells which curve interface the object also implements. A line segment is a Line.
    /// </summary>
    public enum IsmCurve3DType
    {
        Line = 1,
        Polyline = 2,

        ePolyline = Polyline,
    }
}
