/*
 * Declares a support along a 3D curve with a T axis vector and per-axis fixity data: nullable
 * directions, stiffnesses and fixed flags, plus read-only effective directions.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCurveSupport : IIsmSupportMember
	{
		IIsmPoint3D TAxis { get; set; }
		
		IIsmCurve3D Location { get; set; }

		IsmFixityDirection? RAxisTranslationDirection { get; set; }
		IsmFixityDirection? SAxisTranslationDirection { get; set; }
		IsmFixityDirection? TAxisTranslationDirection { get; set; }
		
		/// <summary>
		/// Effective directions are non-nullable, so they always yield a value even where the
		/// matching setting above is null.
		/// </summary>
		IsmFixityDirection EffectiveRAxisTranslationDirection { get; }
		IsmFixityDirection EffectiveSAxisTranslationDirection { get; }
		IsmFixityDirection EffectiveTAxisTranslationDirection { get; }

		double? RAxisTranslationStiffness { get; set; }
		double? SAxisTranslationStiffness { get; set; }
		double? TAxisTranslationStiffness { get; set; }

		double? RAxisRotationStiffness { get; set; }	// Others default to zero...

		/// <summary>
		/// Among rotations only R appears here, across stiffness, fixed and fully fixed.
		/// </summary>
		bool? RAxisTranslationFixed { get; set; }
		bool? SAxisTranslationFixed { get; set; }
		bool? TAxisTranslationFixed { get; set; }
		bool? RAxisRotationFixed { get; set; }

		bool? RAxisTranslationFullyFixed { get; set; }
		bool? SAxisTranslationFullyFixed { get; set; }
		bool? TAxisTranslationFullyFixed { get; set; }

		bool? RAxisRotationFullyFixed { get; set; }

		#region IIsmDevMgrOnlyInterface...

		bool CopyShadowId(double tolerance);
		
		#endregion IIsmDevMgrOnlyInterface...
	}
}
