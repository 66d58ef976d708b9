namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A member that supports others, such as a curve support.
    /// </summary>
    public interface IIsmSupportMember
    {
    }
}
