namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A surface bounded by a closed boundary curve, as used for the location of a surface member.
    /// </summary>
    public interface IIsmTrimmedSurface3D
    {
        /// <summary>
        /// The untrimmed surface; a planar surface member has an IIsmPlane3D here.
        /// </summary>
        IIsmSurface3D Surface { get; }
    }
}
