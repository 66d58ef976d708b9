/*
 * A member load with a nullable, settable projected-scale flag. Its CopyShadowId takes a single
 * tolerance, unlike the two-tolerance form on features.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmForceMemberLoad : IIsmMemberLoad, IIsmLoad, IIsmSubObject, 
        IIsmObject, IIsmPropertyHolder {
        System.Nullable<bool> UseProjectedScale{get;set;}
        bool CopyShadowId(
            double tolerance);
}
}
