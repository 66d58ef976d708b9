namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A force at a point of a member.
    /// </summary>
    public interface IIsmPointForceMemberLoad : IIsmForceMemberLoad
    {
        IIsmPoint3D Location { get; }
    }
}
