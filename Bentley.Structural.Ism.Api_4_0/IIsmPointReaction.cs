namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A reaction at a point.
    /// </summary>
    public interface IIsmPointReaction
    {
    }
}
