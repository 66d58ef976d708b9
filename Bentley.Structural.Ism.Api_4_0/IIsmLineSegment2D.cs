/*
 * A 2D segment with direction queries, transforms and closest-point, distance and ratio queries.
 * Vector and UnitVector return IIsmPoint2D values. Offset, RotatedAbout, Rotated,
 * MirroredAboutYAxis, SnappedToLine and Portion each return another IIsmLineSegment2D, so calls
 * can be chained.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmLineSegment2D : IIsmCurve2D, IIsmGeometric2D, IIsmGeometric {
        Bentley.Structural.Ism.Api_4_0.IIsmPoint2D Vector();
        Bentley.Structural.Ism.Api_4_0.IIsmPoint2D UnitVector();
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment2D Offset(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D distance);
        /// <summary>
        /// RotatedAbout takes an explicit center. Rotated takes only an angle, and its signature
        /// gives no pivot.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment2D RotatedAbout(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D center, 
            double angle);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment2D Rotated(
            double angle);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment2D MirroredAboutYAxis();
        /// <summary>
        /// The line and segment queries come in pairs that take the same point argument:
        /// ClosestLinePoint and ClosestSegmentPoint, DistanceFromLine and DistanceFromSegment.
        /// Ratio and LimitedRatio below split the same way.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmPoint2D ClosestLinePoint(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D point);
        Bentley.Structural.Ism.Api_4_0.IIsmPoint2D ClosestSegmentPoint(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D point);
        double DistanceFromLine(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D point);
        double DistanceFromSegment(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D point);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment2D SnappedToLine(
            Bentley.Structural.Ism.Api_4_0.IIsmLineSegment2D line);
        /// <summary>
        /// Portion takes a start and an end ratio as doubles, the same type Ratio and LimitedRatio
        /// return.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment2D Portion(
            double startRatio, 
            double endRatio);
        double Ratio(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D point);
        double LimitedRatio(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D point);
}
}
