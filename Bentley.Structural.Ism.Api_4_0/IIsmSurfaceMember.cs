namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Slab, wall, mat or footing.
    /// </summary>
    public interface IIsmSurfaceMember : IIsmSpanningMember, IIsmSurfaceMemberRegion
    {
        IsmSurfaceMemberUse? Use { get; set; }

        IsmSurfaceMemberSystemKind? SystemKind { get; set; }

        /// <summary>
        /// The boundary on its base surface.
        /// </summary>
        IIsmTrimmedSurface3D Location { get; }

        bool IsBaseSurfacePlanar();

        System.Collections.Generic.IList<IIsmSurfaceMemberModifier> Modifiers { get; }

        IIsmSurfaceMemberModifier AddModifier(string id);

        IIsmSurfaceMemberOpening AddOpening(string id);

        bool CopyCompatibleShadowSystemKind();

        /// <summary>
        /// Brings the boundary into its standard start point and direction.
        /// </summary>
        void PutInStandardForm();
    }
}
