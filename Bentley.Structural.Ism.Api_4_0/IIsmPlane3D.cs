namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Plane through an origin point.
    /// </summary>
    public interface IIsmPlane3D : IIsmSurface3D
    {
        /// <summary>
        /// The normal is a direction; horizontal planes have a vertical normal.
        /// </summary>
        IIsmPoint3D NormalVector { get; }
    }
}
