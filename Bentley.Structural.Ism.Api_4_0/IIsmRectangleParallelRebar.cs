namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Parallel bars placed around a rectangle.
    /// </summary>
    public interface IIsmRectangleParallelRebar : IIsmParallelRebar
    {
    }
}
