namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// The construction system of a surface member.
    /// </summary>
    public enum IsmSurfaceMemberSystemKind
    {
        Undefined = 0,
        Generic = 1,
        Concrete = 2,
        Caisson = 3,
        TwoWaySlab = 4,

        IsmSurfaceMemberSystemKindGeneric = Generic,
    }
}
