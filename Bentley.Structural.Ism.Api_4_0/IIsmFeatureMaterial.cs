/*
 * The list is typed to IIsmFeatureAddition, which is the only feature interface here with a
 * Material member.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmFeatureMaterial : IIsmMaterial, IIsmObject, IIsmPropertyHolder {
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmFeatureAddition> UsedByFeatures{get;}
}
}
