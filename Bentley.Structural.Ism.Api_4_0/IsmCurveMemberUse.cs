namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// What a curve member is used as. Each use is one value; the other spellings are aliases of it.
    /// </summary>
    public enum IsmCurveMemberUse
    {
        Beam = 1,
        Column = 2,
        CurvedElementCurve = 3,

        IsmCurveMemberUseBeam = Beam,
        eBeam = Beam,
        IsmCurveMemberUseColumn = Column,
        eColumn = Column,
    }
}
