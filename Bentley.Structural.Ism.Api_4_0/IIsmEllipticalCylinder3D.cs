/*
 * Describes an elliptical cylinder by a coordinate system and two radii, the same three values
 * NewEllipticalCylinder3D takes.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmEllipticalCylinder3D : IIsmSurface3D, IIsmGeometric3D, IIsmGeometric {
        Bentley.Structural.Ism.Api_4_0.IIsmCoordinateSystem3D CoordinateSystem{get;}
        double RAxisRadius{get;}
        double SAxisRadius{get;}
}
}
