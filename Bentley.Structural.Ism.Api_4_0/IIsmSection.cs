namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Cross section of curve members.
    /// </summary>
    public interface IIsmSection : IIsmObject
    {
        System.Collections.Generic.IList<IIsmCurveMember> UsedByCurveMembers { get; }
    }
}
