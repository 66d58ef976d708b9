namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Kind of a 2D curve; tells which curve interface the object also implements.
    /// </summary>
    public enum IsmCurve2DType
    {
        eUndefined = 0,
        eLineSegment,
        ePolyline,
        eCircularArc,
        eCurveChain,
    }
}
