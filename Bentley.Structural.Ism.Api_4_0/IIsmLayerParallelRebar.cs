/*
 * A parallel rebar layer described by a nullable bar count and width, both settable.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmLayerParallelRebar : IIsmParallelRebar, IIsmRebar, 
        IIsmSubObject, IIsmObject, IIsmPropertyHolder {
        System.Nullable<int> BarCount{get;set;}
        System.Nullable<double> Width{get;set;}
}
}
