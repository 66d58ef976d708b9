namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// The construction system of a curve member. Values not named here, such as 200, are kept as they are.
    /// </summary>
    public enum IsmCurveMemberSystemKind
    {
        Undefined = 0,
        Generic = 1,
        Concrete = 2,
        Caisson = 3,
        Encased = 4,
        PostTensioned = 5,
        FramingBeam = 6,

        IsmCurveMemberSystemKindGeneric = Generic,
    }
}
