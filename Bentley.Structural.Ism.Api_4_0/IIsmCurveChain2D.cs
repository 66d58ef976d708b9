/*
 * Declares a 2D curve built from indexed sub-curves; its transforms are redeclared to return the
 * chain type.
 */
namespace Bentley.Structural.Ism.Api_4_0
{   
    public interface IIsmCurveChain2D : IIsmCurve2D
	{
        int CurveCount { get; }

        IIsmCurve2D Curve( int index);

        IIsmCurveChain2D Offset( IIsmPoint2D distance);

        IIsmCurveChain2D RotatedAbout( IIsmPoint2D center,  double angle);

        IIsmCurveChain2D Rotated( double angle);

        IIsmCurveChain2D MirroredAboutYAxis();
  }
}
