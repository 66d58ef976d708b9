/*
 * Declares a 3D curve built from an indexed sequence of sub-curves. Each transform is redeclared
 * with the chain as its return type, so results stay chains.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
    public interface IIsmCurveChain3D : IIsmCurve3D
    {
        int CurveCount { get; }

        IIsmCurve3D Curve( int index);

        IIsmCurveChain3D Offset( IIsmPoint3D distance);

        IIsmCurveChain3D Scaled( double scaleFactor);

        IIsmCurveChain3D Reversed();

        IIsmCurveChain3D InLocalCoordinates( IIsmCoordinateSystem3D coordinateSystem);

        IIsmCurveChain3D InGlobalCoordinates( IIsmCoordinateSystem3D coordinateSystem);

  }
}
