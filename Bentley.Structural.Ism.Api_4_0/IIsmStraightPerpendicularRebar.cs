namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Straight bars placed across the layout path.
    /// </summary>
    public interface IIsmStraightPerpendicularRebar : IIsmPerpendicularRebar
    {
        double? Length { get; set; }
    }
}
