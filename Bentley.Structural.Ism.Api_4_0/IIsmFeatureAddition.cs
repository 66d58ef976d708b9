/*
 * An addition feature carries an IIsmVolume3D geometry, a feature material and a nullable use
 * kind, all settable. CopyShadowId takes a proportional and an absolute tolerance and reports its
 * outcome only as a bool.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmFeatureAddition : IIsmFeature, IIsmSubObject, 
        IIsmObject, IIsmPropertyHolder {
        System.Nullable<Bentley.Structural.Ism.Api_4_0.IsmFeatureAdditionUse> Use{get;
            set;}
        Bentley.Structural.Ism.Api_4_0.IIsmFeatureMaterial Material{get;set;}
        Bentley.Structural.Ism.Api_4_0.IIsmVolume3D Geometry{get;set;}
        bool CopyShadowId(
            double proportionalTolerance, 
            double absoluteTolerance);
}
}
