namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A section that varies along the member, made of segments.
    /// </summary>
    public interface IIsmVaryingSection : IIsmSection
    {
        System.Collections.Generic.IList<IIsmVaryingSectionSegment> SegmentsInOrder { get; }
    }
}
