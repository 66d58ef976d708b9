/*
 * Parallel rebar described by depth, width, layer count and bars per layer. All four are nullable
 * and settable, so a partly specified layout can be held.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmGridParallelRebar : IIsmParallelRebar, IIsmRebar, 
        IIsmSubObject, IIsmObject, IIsmPropertyHolder {
        System.Nullable<double> Depth{get;set;}
        System.Nullable<double> Width{get;set;}
        System.Nullable<int> LayerCount{get;set;}
        System.Nullable<int> BarsPerLayer{get;set;}
}
}
