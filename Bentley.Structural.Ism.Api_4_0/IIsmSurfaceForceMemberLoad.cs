namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A force over a region of a surface member, varying linearly between three reference points.
    /// </summary>
    public interface IIsmSurfaceForceMemberLoad : IIsmForceMemberLoad
    {
        IIsmCurve3D Location { get; }

        IIsmPoint3D ReferencePoint0 { get; set; }

        IIsmPoint3D ReferencePoint1 { get; set; }

        IIsmPoint3D ReferencePoint2 { get; set; }
    }
}
