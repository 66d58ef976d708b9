/*
 * Creates the geometry values the other interfaces consume, in 2D and 3D: points, segments,
 * polylines, arcs, curve chains, surfaces, planes, cylinders, half-plane spaces, extrusions, axes
 * and coordinate systems. Most shapes have two overloads, one taking raw doubles and one taking
 * point objects from NewPoint2D or NewPoint3D. Directions such as axes and normals are passed as
 * point objects too. Several factories need a coordinate system, which takes two steps: first
 * NewAxesOrientation3D from r and s directions, then NewCoordinateSystem3D from an origin and
 * those axes.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmGeometryApi {
        Bentley.Structural.Ism.Api_4_0.IIsmPoint2D NewPoint2D(
            double x, 
            double y);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment2D NewLineSegment2D(
            double x0, 
            double y0, 
            double x1, 
            double y1);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment2D NewLineSegment2D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D point0, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D point1);
        /// <summary>
        /// Coordinates come as one array per axis rather than as points. The IIsmPoint2D[] overload
        /// takes the same input as point objects.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmPolyline2D NewPolyline2D(
            double[] x, 
            double[] y);
        Bentley.Structural.Ism.Api_4_0.IIsmPolyline2D NewPolyline2D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D[] points);
        /// <summary>
        /// The closed form takes the same inputs as NewPolyline2D, and its result is still an
        /// IIsmPolyline2D, so open and closed results share one interface.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmPolyline2D NewClosedPolyline2D(
            double[] x, 
            double[] y);
        Bentley.Structural.Ism.Api_4_0.IIsmPolyline2D NewClosedPolyline2D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D[] points);
        /// <summary>
        /// Angles are plain doubles with no unit stated here. startAngle and sweepAngle line up
        /// with the StartAngle and SweepAngle members of IIsmEllipticalArc3D.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmCircularArc2D NewCircularArc2D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D center, 
            double radius, 
            double startAngle, 
            double sweepAngle);
        Bentley.Structural.Ism.Api_4_0.IIsmCircularArc2D NewCircularArc2D(
            double centerX, 
            double centerY, 
            double radius, 
            double startAngle, 
            double sweepAngle);
        /// <summary>
        /// The 2D ellipse names its radii after the x and y axes. The 3D form names them
        /// rAxisRadius and sAxisRadius and adds explicit axis directions.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmEllipticalArc2D NewEllipticalArc2D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D center, 
            double xAxisRadius, 
            double yAxisRadius, 
            double startAngle, 
            double sweepAngle);
        Bentley.Structural.Ism.Api_4_0.IIsmEllipticalArc2D NewEllipticalArc2D(
            double centerX, 
            double centerY, 
            double xAxisRadius, 
            double yAxisRadius, 
            double startAngle, 
            double sweepAngle);
        /// <summary>
        /// The argument is typed to the IIsmCurve2D base, so any curve of that type, such as an
        /// IIsmLineSegment2D, can go into the chain.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmCurveChain2D NewCurveChain2D(
            Bentley.Structural.Ism.Api_4_0.IIsmCurve2D[] curves);
        /// <summary>
        /// NewClosedPolyline2D takes the same arrays, but this returns an IIsmSurface2D instead of
        /// a polyline.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmSurface2D NewPolygon2D(
            double[] x, 
            double[] y);
        Bentley.Structural.Ism.Api_4_0.IIsmSurface2D NewPolygon2D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D[] points);
        /// <summary>
        /// The circle also comes back as the general IIsmSurface2D type, so a circle and a polygon
        /// fit wherever a surface is expected.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmSurface2D NewCircle2D(
            double centerX, 
            double centerY, 
            double radius);
        Bentley.Structural.Ism.Api_4_0.IIsmSurface2D NewCircle2D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint2D center, 
            double radius);
        /// <summary>
        /// Builds a surface from an outer perimeter curve; the next overload adds an array of hole
        /// curves.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmSurface2D NewSurface2D(
            Bentley.Structural.Ism.Api_4_0.IIsmCurve2D outerPerimeter);
        Bentley.Structural.Ism.Api_4_0.IIsmSurface2D NewSurface2D(
            Bentley.Structural.Ism.Api_4_0.IIsmCurve2D outerPerimeter, 
            Bentley.Structural.Ism.Api_4_0.IIsmCurve2D[] holes);
        Bentley.Structural.Ism.Api_4_0.IIsmMultiSurface2D NewMultiSurface2D(
            Bentley.Structural.Ism.Api_4_0.IIsmSurface2D[] surfaces);
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D NewPoint3D(
            double x, 
            double y, 
            double z);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D NewLineSegment3D(
            double x0, 
            double y0, 
            double z0, 
            double x1, 
            double y1, 
            double z1);
        Bentley.Structural.Ism.Api_4_0.IIsmLineSegment3D NewLineSegment3D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D point0, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D point1);
        /// <summary>
        /// 3D polylines take three coordinate arrays, and the open and closed forms again share
        /// IIsmPolyline3D.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmPolyline3D NewPolyline3D(
            double[] x, 
            double[] y, 
            double[] z);
        Bentley.Structural.Ism.Api_4_0.IIsmPolyline3D NewClosedPolyline3D(
            double[] x, 
            double[] y, 
            double[] z);
        Bentley.Structural.Ism.Api_4_0.IIsmPolyline3D NewPolyline3D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D[] points);
        Bentley.Structural.Ism.Api_4_0.IIsmPolyline3D NewClosedPolyline3D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D[] points);
        /// <summary>
        /// Takes rAxis and tAxis directions but no sAxis, although IIsmEllipticalArc3D exposes all
        /// three axes. The elliptical factory below follows the same pattern, with two radii.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmCircularArc3D NewCircularArc3D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D center, 
            double radius, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D rAxis, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D tAxis, 
            double startAngle, 
            double sweepAngle);
        Bentley.Structural.Ism.Api_4_0.IIsmEllipticalArc3D NewEllipticalArc3D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D center, 
            double rAxisRadius, 
            double sAxisRadius, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D rAxis, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D tAxis, 
            double startAngle, 
            double sweepAngle);
        Bentley.Structural.Ism.Api_4_0.IIsmCurveChain3D NewCurveChain3D(
            Bentley.Structural.Ism.Api_4_0.IIsmCurve3D[] curves);
        /// <summary>
        /// NewPlane3D and NewHalfPlaneSpace3D take the same point-plus-normal pair but return
        /// different types. IIsmHalfPlaneSpace3D derives from IIsmSpace3D, so its result can serve
        /// as an IIsmFeatureSubtraction geometry.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmPlane3D NewPlane3D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D originPoint, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D normalVector);
        /// <summary>
        /// Both cylinder factories need a full coordinate system from NewCoordinateSystem3D rather
        /// than a point and an axis.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmCylinder3D NewCylinder3D(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem, 
            double radius);
        Bentley.Structural.Ism.Api_4_0.IIsmEllipticalCylinder3D NewEllipticalCylinder3D(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem, 
            double rAxisRadius, 
            double sAxisRadius);
        /// <summary>
        /// There are three overloads: a boundary alone, a surface with one boundary, or a surface
        /// with two boundaries.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmTrimmedSurface3D NewTrimmedSurface3D(
            Bentley.Structural.Ism.Api_4_0.IIsmCurve3D boundary);
        Bentley.Structural.Ism.Api_4_0.IIsmTrimmedSurface3D NewTrimmedSurface3D(
            Bentley.Structural.Ism.Api_4_0.IIsmSurface3D surface, 
            Bentley.Structural.Ism.Api_4_0.IIsmCurve3D boundary);
        Bentley.Structural.Ism.Api_4_0.IIsmTrimmedSurface3D NewTrimmedSurface3D(
            Bentley.Structural.Ism.Api_4_0.IIsmSurface3D surface, 
            Bentley.Structural.Ism.Api_4_0.IIsmCurve3D boundary1, 
            Bentley.Structural.Ism.Api_4_0.IIsmCurve3D boundary2);
        Bentley.Structural.Ism.Api_4_0.IIsmHalfPlaneSpace3D NewHalfPlaneSpace3D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D referencePoint, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D normalVector);
        /// <summary>
        /// The volume extrusion takes a general IIsmShape2D base, while the solid extrusion takes
        /// an IIsmSurface2D. Both also take a coordinate system, a thickness and an
        /// IsmExtrusionPlacement.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmVolumeExtrusion3D NewVolumeExtrusion3D(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem, 
            Bentley.Structural.Ism.Api_4_0.IIsmShape2D baseShape, 
            double thickness, 
            Bentley.Structural.Ism.Api_4_0.IsmExtrusionPlacement placement);
        Bentley.Structural.Ism.Api_4_0.IIsmSolidExtrusion3D NewSolidExtrusion3D(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem, 
            Bentley.Structural.Ism.Api_4_0.IIsmSurface2D baseSurface, 
            double thickness, 
            Bentley.Structural.Ism.Api_4_0.IsmExtrusionPlacement placement);
        /// <summary>
        /// There is no t argument, only r and s directions, matching IIsmGrid.SetRAxisSAxis, which
        /// also takes just r and s.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmAxesOrientation3D NewAxesOrientation3D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D rAxis, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D sAxis);
        Bentley.Structural.Ism.Api_4_0.IIsmAxesOrientation3D NewAxesOrientation3D(
            double rX, 
            double rY, 
            double rZ, 
            double sX, 
            double sY, 
            double sZ);
        /// <summary>
        /// This is the last step for any factory needing an IIsmCoordinateSystem3D: pair an origin
        /// point with axes from NewAxesOrientation3D.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D NewCoordinateSystem3D(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D origin, 
            Bentley.Structural.Ism.Api_4_0.IIsmAxesOrientation3D axes);
}
}
