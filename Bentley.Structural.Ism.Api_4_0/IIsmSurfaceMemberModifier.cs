namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A region of a surface member that overrides the member's own region values.
    /// </summary>
    public interface IIsmSurfaceMemberModifier : IIsmSurfaceMemberRegion
    {
        IIsmSurfaceMember SurfaceMember { get; }

        /// <summary>
        /// Where modifiers overlap, the higher priority wins.
        /// </summary>
        int? ModificationPriority { get; set; }
    }
}
