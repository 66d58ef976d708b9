namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Behaviour of the axis line of a curve member.
    /// </summary>
    public enum IsmCurveMemberAxialBehavior
    {
    }
}
