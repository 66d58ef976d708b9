/*
 * Declares a cylindrical 3D surface by a coordinate system and a radius.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCylinder3D : IIsmSurface3D
	{
		IIsmCoordinateSystem3D CoordinateSystem  {get; }
		double Radius { get; }
	}
}
