namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A region of space, such as a half space bounded by a plane.
    /// </summary>
    public interface IIsmSpace3D : IIsmGeometric3D
    {
    }
}
