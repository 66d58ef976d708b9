namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A region of a surface member with its own material, thickness and placement; the surface member itself and its modifiers are regions.
    /// </summary>
    public interface IIsmSurfaceMemberRegion : IIsmObject
    {
        IIsmMaterial Material { get; set; }

        double? Thickness { get; set; }

        /// <summary>
        /// Offset of the placement surface from the boundary, along the normal.
        /// </summary>
        double? Offset { get; set; }

        /// <summary>
        /// Which surface of the thickness the boundary lies on.
        /// </summary>
        IsmPlacementSurface? PlacementSurface { get; set; }

        IIsmPoint3D RAxisOrientation { get; set; }

        IsmSurfaceMemberBendingBehavior? BendingBehavior { get; set; }

        bool IsPlanar { get; }

        IIsmCurve3D GetPlanarBoundary();

        void SetPlanarBoundary(IIsmCurve3D boundary);
    }
}
