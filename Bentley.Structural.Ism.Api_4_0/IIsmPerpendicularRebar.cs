namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Ties or links placed across the layout path at a spacing.
    /// </summary>
    public interface IIsmPerpendicularRebar : IIsmRebar
    {
        IIsmCurve3D LayoutPath { get; set; }

        IIsmPoint3D TAxis { get; }

        /// <summary>
        /// Sets the local axes of the bar shape.
        /// </summary>
        void SetSAxisTAxis(IIsmPoint3D sAxis, IIsmPoint3D tAxis);

        double? Spacing { get; set; }

        System.Collections.Generic.IList<IIsmSpanningMember> Members { get; }
    }
}
