namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// One segment of a varying section, running from a start section.
    /// </summary>
    public interface IIsmVaryingSectionSegment
    {
        IIsmSection StartSection { get; }

        /// <summary>
        /// The varying section this segment belongs to.
        /// </summary>
        IIsmSection VaryingSection { get; }
    }
}
