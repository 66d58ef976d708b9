/*
 * A feature is a sub-object tied to one spanning member, with a nullable, settable priority.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmFeature : IIsmSubObject, IIsmObject, IIsmPropertyHolder {
        Bentley.Structural.Ism.Api_4_0.IIsmSpanningMember Member{get;}
        System.Nullable<int> Priority{get;set;}
}
}
