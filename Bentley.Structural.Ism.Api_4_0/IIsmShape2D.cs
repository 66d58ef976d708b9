namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A 2D shape, such as the outline of a section.
    /// </summary>
    public interface IIsmShape2D
    {
        /// <summary>
        /// Tells which shape interface the object also implements.
        /// </summary>
        IsmShape2DType ShapeType { get; }
    }
}
