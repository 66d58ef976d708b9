/*
 * A grid line is a sub-object holding a curve and a reference back to its grid. Its kind is
 * get-only, while the start and end bubble flags are nullable and settable.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmGridLine : IIsmSubObject, IIsmObject, IIsmPropertyHolder {
        Bentley.Structural.Ism.Api_4_0.IIsmCurve3D Curve{get;}
        System.Nullable<bool> EndBubble{get;set;}
        Bentley.Structural.Ism.Api_4_0.IIsmGrid Grid{get;}
        Bentley.Structural.Ism.Api_4_0.IsmGridLineKind GridLineKind{get;}
        System.Nullable<bool> StartBubble{get;set;}
}
}
