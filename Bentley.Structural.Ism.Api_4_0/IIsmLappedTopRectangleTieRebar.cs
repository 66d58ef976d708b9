/*
 * A perpendicular rebar shape described only by a nullable, settable depth and width.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmLappedTopRectangleTieRebar : IIsmPerpendicularRebar, 
        IIsmRebar, IIsmSubObject, IIsmObject, IIsmPropertyHolder {
        System.Nullable<double> Depth{get;set;}
        System.Nullable<double> Width{get;set;}
}
}
