namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Open U-shaped ties.
    /// </summary>
    public interface IIsmOpenUTieRebar : IIsmPerpendicularRebar
    {
        double? Depth { get; set; }

        double? Width { get; set; }
    }
}
