/*
 * Declares a load along a 3D curve, given by force and moment vectors at two ends, with a setter
 * and a test for the uniform case.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCurveForceMemberLoad: IIsmForceMemberLoad
	{
		IIsmPoint3D Force0 { get; set; }
		IIsmPoint3D Force1 { get; set;}
            
		IIsmPoint3D Moment0 { get; set; }
		IIsmPoint3D Moment1 { get; set; }

      IIsmCurve3D Location { get; set; }

      void SetUniformForceAndMoment( IIsmPoint3D force, IIsmPoint3D moment );
      bool IsUniformForceAndMoment();
  }
}
