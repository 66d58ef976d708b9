/*
 * A load attached to one spanning member, the same member type IIsmFeature refers to.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmMemberLoad : IIsmLoad, IIsmSubObject, IIsmObject, 
        IIsmPropertyHolder {
        Bentley.Structural.Ism.Api_4_0.IIsmSpanningMember Member{get;}
}
}
