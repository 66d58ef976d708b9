/*
 * Mirrors IIsmFeatureAddition but has no material and takes an IIsmSpace3D geometry in place of a
 * volume. Its CopyShadowId takes the same two tolerances.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmFeatureSubtraction : IIsmFeature, IIsmSubObject, 
        IIsmObject, IIsmPropertyHolder {
        System.Nullable<Bentley.Structural.Ism.Api_4_0.IsmFeatureSubtractionUse> Use{get;
            set;}
        Bentley.Structural.Ism.Api_4_0.IIsmSpace3D Geometry{get;set;}
        bool CopyShadowId(
            double proportionalTolerance, 
            double absoluteTolerance);
}
}
