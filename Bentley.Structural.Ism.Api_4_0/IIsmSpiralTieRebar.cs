namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A spiral tie.
    /// </summary>
    public interface IIsmSpiralTieRebar : IIsmPerpendicularRebar
    {
    }
}
