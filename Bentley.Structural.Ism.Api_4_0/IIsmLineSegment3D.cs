/*
 * The 3D counterpart of IIsmLineSegment2D. It has no rotation, mirroring, Ratio or LimitedRatio,
 * but adds Scaled, Reversed, local and global coordinate conversion, and AnyDirectionEquals. Every
 * transform returns another IIsmLineSegment3D, and the closest-point, distance, SnappedToLine and
 * Portion queries match the 2D ones.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmLineSegment3D : IIsmCurve3D, IIsmGeometric3D, IIsmGeometric {
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D Vector();
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D UnitVector();
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D ClosestLinePoint(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D point);
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D ClosestSegmentPoint(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D point);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D Portion(
            double startRatio, 
            double endRatio);
        double DistanceFromLine(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D point);
        double DistanceFromSegment(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D point);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D SnappedToLine(
            Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D line);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D Offset(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D distance);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D Scaled(
            double scaleFactor);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D Reversed();
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D InLocalCoordinates(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D InGlobalCoordinates(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem);
        /// <summary>
        /// Takes the same proportional and absolute tolerance pair as the inherited
        /// IIsmGeometric.Equals, so both equality checks accept the same tolerance inputs.
        /// </summary>
        bool AnyDirectionEquals(
            Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D other, 
            double proportionalTolerance, 
            double absoluteTolerance);
}
}
