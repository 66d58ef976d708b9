namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A hole in a surface member.
    /// </summary>
    public interface IIsmSurfaceMemberOpening : IIsmObject
    {
        IIsmSurfaceMember SurfaceMember { get; }

        IIsmCurve3D GetPlanarBoundary();

        void SetPlanarBoundary(IIsmCurve3D boundary);
    }
}
