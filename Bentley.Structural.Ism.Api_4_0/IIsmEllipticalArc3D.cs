/*
 * Describes a 3D elliptical arc through a center, three axis directions, two radii, a start angle
 * and a sweep angle. Offset, Scaled, Reversed, InLocalCoordinates and InGlobalCoordinates each
 * return another IIsmEllipticalArc3D, so calls can be chained. Tolerance-based equality comes in
 * through IIsmGeometric.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmEllipticalArc3D : IIsmCurve3D, IIsmGeometric3D, IIsmGeometric {
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D Center{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D RAxis{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D SAxis{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D TAxis{get;}
        /// <summary>
        /// There are only two radii, paired with RAxis and SAxis; TAxis has no radius of its own.
        /// </summary>
        double RAxisRadius{get;}
        double SAxisRadius{get;}
        double StartAngle{get;}
        double SweepAngle{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmEllipticalArc3D Offset(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D distance);
        Bentley.Structural.Ism.Api_4_0.IIsmEllipticalArc3D Scaled(
            double scaleFactor);
        Bentley.Structural.Ism.Api_4_0.IIsmEllipticalArc3D Reversed();
        Bentley.Structural.Ism.Api_4_0.IIsmEllipticalArc3D InLocalCoordinates(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem);
        Bentley.Structural.Ism.Api_4_0.IIsmEllipticalArc3D InGlobalCoordinates(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem);
}
}
