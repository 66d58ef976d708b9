namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Which surface of a surface member's thickness its boundary lies on; Default, the value 0, counts as the
    /// top. Each surface is one value; the other spellings are aliases of it.
    /// </summary>
    public enum IsmPlacementSurface
    {
        Default = 0,
        Top = 1,
        Middle = 2,
        Bottom = 3,
        FreeFace = 4,
        ViewStart = 5,

        eDefault = Default,
        IsmPlacementSurfaceTop = Top,
        eTopSurface = Top,
        IsmPlacementSurfaceMiddle = Middle,
        eCenterSurface = Middle,
        IsmPlacementSurfaceBottom = Bottom,
        eBottomSurface = Bottom,
        IsmPlacementSurfaceFreeFace = FreeFace,
    }
}
