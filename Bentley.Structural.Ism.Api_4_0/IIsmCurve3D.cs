/*
 * Declares the common 3D curve: endpoints, directions, length, and sampling by distance or ratio.
 * It has point projection with ratio lookups, control points in three forms, and polyline
 * conversions. It also has checks for standard start and direction, and transforms and coordinate
 * re-expressions that return new curves.
 */
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{   
    public interface IIsmCurve3D : IIsmGeometric3D
    {
        IsmCurve3DType CurveType { get; }

        IIsmPoint3D StartPoint { get; }

        IIsmPoint3D EndPoint { get;}

        IIsmPoint3D StartDirection { get; }

        IIsmPoint3D EndDirection { get; }

        double Length { get; }

        IIsmPoint3D PointAlongLength( double distance);

        IIsmPoint3D PointAlongRatio( double ratio);

        IIsmPoint3D DirectionAlongLength( double distance);

        IIsmPoint3D DirectionAlongRatio( double ratio);

        /// <summary>
        /// ClosestPoint, Ratio and LimitedRatio each take a point on or near the curve and report
        /// where it falls.
        /// </summary>
        IIsmPoint3D ClosestPoint( IIsmPoint3D  point);

        double Ratio( IIsmPoint3D point);

        double LimitedRatio( IIsmPoint3D  point);

        /// <summary>
        /// Counts that go with the indexed ControlPoint and IsRegionLinear methods below.
        /// </summary>
        int ControlPointCount { get; }

        int RegionCount { get; }

        IIsmPoint3D ControlPoint( int index);

        IIsmPolyline3D ToControlPointPolyline();
        
        /// <summary>
        /// Control points are offered three ways: indexed access, a polyline, and this list.
        /// </summary>
        IList<IIsmPoint3D> ControlPoints();

        IIsmPolyline3D ToPolyline(double maxError);

        IIsmPolyline3D ToDefaultPolyline();
        
        bool HasStandardLocationStartPoint();

        bool HasStandardBoundaryStartPoint();

        /// <summary>
        /// Returns an index, while the neighboring standard-boundary checks return bool.
        /// </summary>
        int StandardBoundaryStartPointIndex();

        bool HasStandardBoundaryDirection();

        bool IsRegionLinear(int index);

        bool IsClosed(double proportionalTolerance, double absoluteTolerance);

        bool IsPlanar( double tolerance);

        IIsmCurve3D Offset( IIsmPoint3D  distance);

        IIsmCurve3D Reversed();

        IIsmCurve3D Scaled( double scaleFactor);
    
        IIsmCurve3D InLocalCoordinates( IIsmCoordinateSystem3D coordinateSystem);

        IIsmCurve3D InGlobalCoordinates( IIsmCoordinateSystem3D coordinateSystem);

        /// <summary>
        /// Takes proportional and absolute tolerances, separate from object.Equals(object).
        /// </summary>
        bool Equals( IIsmCurve3D other,double proportionalTolerance, double absoluteTolerance );

    }
}
