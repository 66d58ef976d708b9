namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// The point of a section that lies on the location line of a curve member; Default, the value 0, leaves the
    /// choice to the section. Each point is one value; the other spellings are aliases of it.
    /// </summary>
    public enum IsmSectionPlacementPoint
    {
        Default = 0,
        Undefined = 1,
        TopLeft = 2,
        TopCenter = 3,
        TopRight = 4,
        Left = 5,
        MiddleCenter = 6,
        Right = 7,
        BottomLeft = 8,
        Bottom = 9,
        BottomRight = 10,
        HorizontalLeft = 11,
        HorizontalRight = 12,
        PrecastHorizontalTopLeft = 13,
        PrecastHorizontalBottomRight = 14,
        CenterRectangular = 15,
        CenterCircular = 16,
        VerticalCenter = 17,
        BarCenter = 18,
        AssemblyCenter = 19,
        BurnedInCenter = 20,
        ExistingPlacementPoint = 21,

        eTopLeft = TopLeft,
        eTopCenter = TopCenter,
        IsmTopCenter = TopCenter,
        eTopRight = TopRight,
        eCenterLeft = Left,
        eCenter = MiddleCenter,
        IsmMiddleCenter = MiddleCenter,
        eCenterRight = Right,
        eBottomLeft = BottomLeft,
        eBottomCenter = Bottom,
        eBottomRight = BottomRight,
        eHorizontalLeft = HorizontalLeft,
        eHorizontalRight = HorizontalRight,
        ePrecastHorizontalTopLeft = PrecastHorizontalTopLeft,
        ePrecastHorizontalBottomRight = PrecastHorizontalBottomRight,
        eCenterRectangular = CenterRectangular,
        eCenterCircular = CenterCircular,
        eVerticalCenter = VerticalCenter,
        eBarCenter = BarCenter,
        eAssemblyCenter = AssemblyCenter,
        eBurnedInCenter = BurnedInCenter,
        eExistingPlacementPoint = ExistingPlacementPoint,
    }
}
