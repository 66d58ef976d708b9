/*
 * A half-plane space defined by a reference point and a unit normal, both exposed as IIsmPoint3D.
 * It can be offset or converted between local and global coordinates, each call returning an
 * IIsmHalfPlaneSpace3D. Unlike the arc and 3D segment interfaces, it has no Scaled or Reversed.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmHalfPlaneSpace3D : IIsmSpace3D, IIsmGeometric3D, IIsmGeometric {
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D ReferencePoint{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D UnitNormalVector{get;}
        /// <summary>
        /// The distance is a point-typed value, not a scalar.
        /// </summary>
        Bentley.Structural.Ism.Api_4_0.IIsmHalfPlaneSpace3D Offset(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D distance);
        Bentley.Structural.Ism.Api_4_0.IIsmHalfPlaneSpace3D InLocalCoordinates(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem);
        Bentley.Structural.Ism.Api_4_0.IIsmHalfPlaneSpace3D InGlobalCoordinates(
            Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D coordinateSystem);
}
}
