namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A solid region of space.
    /// </summary>
    public interface IIsmVolume3D
    {
    }
}
