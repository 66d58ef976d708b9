namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A solid made by extruding a 2D surface.
    /// </summary>
    public interface IIsmSolidExtrusion3D
    {
    }
}
