namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A level of the structure.
    /// </summary>
    public interface IIsmStory : IIsmObject
    {
        double? ReferenceElevation { get; set; }
    }
}
