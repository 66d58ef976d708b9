namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A volume made by extruding a 2D shape.
    /// </summary>
    public interface IIsmVolumeExtrusion3D
    {
    }
}
