namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Bars that run parallel to the layout path.
    /// </summary>
    public interface IIsmParallelRebar : IIsmRebar
    {
        IIsmCurve3D LayoutPath { get; }

        IIsmPoint3D TAxis { get; }
    }
}
