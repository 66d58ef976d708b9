namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Rebar laid in a surface member.
    /// </summary>
    public interface IIsmSurfaceRebar : IIsmRebar
    {
        IIsmPoint3D BarDirection { get; }

        double? BarSpacing { get; }

        IIsmAxesOrientation3D HookLocalAxes { get; }
    }
}
