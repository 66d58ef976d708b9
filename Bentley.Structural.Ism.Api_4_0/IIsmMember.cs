/*
 * A member exposes its nodes, the members connected to it through nodes, its reactions and a
 * settable story. It answers story-touch questions as yes-or-no tests for one story and as lists
 * of stories. IsSpanningMember and IsSupportMember are methods, not properties.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmMember : IIsmObject, IIsmPropertyHolder {
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmNode> Nodes{get;}
        bool IsNodeConnectedTo(
            Bentley.Structural.Ism.Api_4_0.IIsmMember member);
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmMember> NodeConnectedMembers{get;}
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmReaction> Reactions{get;}
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmPointReaction> PointReactions{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmStory Story{get;set;}
        bool TouchesStory(
            Bentley.Structural.Ism.Api_4_0.IIsmStory story);
        /// <summary>
        /// Each Touches test has an OrOn variant, and each pair has a matching list form below.
        /// </summary>
        bool TouchesOrOnStory(
            Bentley.Structural.Ism.Api_4_0.IIsmStory story);
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmStory> StoriesTouched(
            );
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmStory> StoriesTouchedOrOn(
            );
        bool IsSpanningMember();
        bool IsSupportMember();
}
}
