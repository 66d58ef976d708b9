/*
 * Declares a concrete material usable by curve members, surface members and features. It holds
 * nullable strength, stiffness, thermal and mass values, plus the composite decks that reference
 * it.
 */
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmConcrete: IIsmCurveMemberMaterial, IIsmSurfaceMemberMaterial, IIsmFeatureMaterial
	{
		IsmConcreteCompressiveStrengthTest? CompressiveStrengthTest { get; set; }

		double? CompressiveStrength  { get; set; }					//If unspecified, member must be temporary...
		/// <summary>
		/// Each calculation enum sits beside a Specified value, pairing a calculation choice with
		/// an explicit number for tensile strength and for elastic modulus.
		/// </summary>
		IsmConcretePropertyCalc? TensileStrengthCalc { get; set; }
		double? SpecifiedTensileStrength { get; set; }
		IsmConcretePropertyCalc? ElasticModulusCalc { get; set; }
		double? SpecifiedElasticModulus  { get; set; }
      
		double? FirstLoadCompressiveStrength  { get; set; }
		double? FirstLoadSpecifiedElasticModulus  { get; set; }
		double? FirstLoadSpecifiedTensileStrength  { get; set; }	
            
		double? PoissonsRatio { get; set; }
		double? ThermalExpansionCoefficient { get; set; }
      
		double? UnitMass { get; set; }
		double? UnitMassForLoads { get; set; }
            
		IList<IIsmCompositeDeck> UsedByCompositeDecks { get; }

	}
}
