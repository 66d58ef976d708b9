/*
 * A material can copy a shadow id matched by name. It exposes three read-only flags: curve-member
 * material, surface-member material and feature material.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmMaterial : IIsmObject, IIsmPropertyHolder {
        bool CopyShadowIdByName();
        bool IsCurveMemberMaterial{get;}
        bool IsSurfaceMemberMaterial{get;}
        bool IsFeatureMaterial{get;}
}
}
