namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// How a surface member region carries bending.
    /// </summary>
    public enum IsmSurfaceMemberBendingBehavior
    {
        Axial = 1,

        IsmSurfaceMemberBendingBehaviorAxial = Axial,
    }
}
