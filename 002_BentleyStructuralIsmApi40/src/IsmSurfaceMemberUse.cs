namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// What a surface member is used as. Each use is one value; the other spellings are aliases of it.
    /// </summary>
    public enum IsmSurfaceMemberUse
    {
        Slab = 1,
        Wall = 2,
        Footing = 3,
        Mat = 4,
        FormedInPlace = 5,
        PipeRack = 6,

        eSlab = Slab,
        IsmSurfaceMemberUseWall = Wall,
        eWall = Wall,
        IsmSurfaceMemberUseFooting = Footing,
        eIsolatedFooting = Footing,
        IsmSurfaceMemberUseMat = Mat,
    }
}
