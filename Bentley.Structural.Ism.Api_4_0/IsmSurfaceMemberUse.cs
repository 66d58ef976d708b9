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
        PipeRack = 6,

        eSlab = Slab,
        // The concept module's slab builders (Module1.AddSurfaceMemberWithBoundary, AddSlabFromDef) mark
        // their two-way slabs as formed in place.
        FormedInPlace = Slab,
        IsmSurfaceMemberUseWall = Wall,
        eWall = Wall,
        IsmSurfaceMemberUseFooting = Footing,
        eIsolatedFooting = Footing,
        IsmSurfaceMemberUseMat = Mat,
    }
}
