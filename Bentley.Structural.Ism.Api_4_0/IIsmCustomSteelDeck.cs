/*
 * Declares a steel deck defined by a 2D profile curve, an overlap width and a thickness.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
    public interface IIsmCustomSteelDeck : IIsmSteelDeck
    {
        IIsmCurve2D Profile { get; set; }
        double? OverlapWidth { get; set; }
        double? Thickness { get; set; }
    }
}
