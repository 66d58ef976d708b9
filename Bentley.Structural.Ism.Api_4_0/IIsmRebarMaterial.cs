namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Reinforcing bar material.
    /// </summary>
    public interface IIsmRebarMaterial : IIsmMaterial
    {
        /// <summary>
        /// Bar area.
        /// </summary>
        double? Area { get; set; }

        double? YieldStress { get; set; }

        IsmRebarCoating? Coating { get; }
    }
}
