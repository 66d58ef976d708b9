namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Closed rectangular ties.
    /// </summary>
    public interface IIsmRectangleTieRebar : IIsmPerpendicularRebar
    {
        double? Depth { get; set; }

        double? Width { get; set; }
    }
}
