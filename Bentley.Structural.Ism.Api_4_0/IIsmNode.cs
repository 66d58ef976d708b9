namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A point where members meet.
    /// </summary>
    public interface IIsmNode : IIsmObject
    {
        IIsmPoint3D Location { get; }

        /// <summary>
        /// The members that meet at the node.
        /// </summary>
        System.Collections.Generic.IList<IIsmMember> Members { get; }

        bool TouchesStory(IIsmStory story);

        System.Collections.Generic.IList<IIsmStory> StoriesTouched();
    }
}
