/*
 * A load is a sub-object that refers to its load case and can report whether it is static.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmLoad : IIsmSubObject, IIsmObject, IIsmPropertyHolder {
        Bentley.Structural.Ism.Api_4_0.IIsmLoadCase LoadCase{get;}
        bool IsStaticLoad();
}
}
