namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A support reaction of a load case.
    /// </summary>
    public interface IIsmReaction
    {
    }
}
