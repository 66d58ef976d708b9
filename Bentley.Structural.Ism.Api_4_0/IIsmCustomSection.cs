/*
 * Declares a constant section whose shape can be assigned.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
    public interface IIsmCustomSection : IIsmConstantSection
    {
        /// <summary>
        /// The new modifier hides the inherited get-only Shape and adds a setter; through
        /// IIsmConstantSection only the getter is visible.
        /// </summary>
        new IIsmShape2D Shape { get; set; }
    }
}
