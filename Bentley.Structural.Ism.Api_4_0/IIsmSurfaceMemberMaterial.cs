namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A material that surface members can use.
    /// </summary>
    public interface IIsmSurfaceMemberMaterial
    {
    }
}
