namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Computed properties of a section.
    /// </summary>
    public interface IIsmSectionProperties
    {
        double? Area { get; }
    }
}
