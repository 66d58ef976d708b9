/*
 * A load case holds a nullable cause and analysis kind, a nullable self-weight flag, and lists of
 * its loads and reactions. It creates loads through Add methods that each take a target member and
 * a string id. Point and curve forces need a spanning member, surface forces a surface member, and
 * point reactions accept any IIsmMember.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmLoadCase : IIsmObject, IIsmPropertyHolder {
        System.Nullable<Bentley.Structural.Ism.Api_4_0.IsmLoadCause> LoadCause{get;
            set;}
        System.Nullable<Bentley.Structural.Ism.Api_4_0.IsmAnalysisKind> AnalysisKind{get;
            set;}
        /// <summary>
        /// Takes two separate flags, one for loads and one for reactions.
        /// </summary>
        void AssignToSubStructure(
            Bentley.Structural.Ism.Api_4_0.IIsmSubStructure ismSubStructure, 
            bool includeLoads, 
            bool includeReactions);
        System.Nullable<bool> IncludesSelfWeightLoads{get;set;}
        Bentley.Structural.Ism.Api_4_0.IIsmPointForceMemberLoad AddPointForce(
            Bentley.Structural.Ism.Api_4_0.IIsmSpanningMember member, 
            string id);
        Bentley.Structural.Ism.Api_4_0.IIsmCurveForceMemberLoad AddCurveForce(
            Bentley.Structural.Ism.Api_4_0.IIsmSpanningMember member, 
            string id);
        Bentley.Structural.Ism.Api_4_0.IIsmSurfaceForceMemberLoad AddSurfaceForce(
            Bentley.Structural.Ism.Api_4_0.IIsmSurfaceMember member, 
            string id);
        /// <summary>
        /// Loads is typed to the IIsmLoad base. Reactions has a general list and a narrower
        /// PointReactions list.
        /// </summary>
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmLoad> Loads{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmPointReaction AddPointReaction(
            Bentley.Structural.Ism.Api_4_0.IIsmMember member, 
            string id);
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmReaction> Reactions{get;}
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmPointReaction> PointReactions{get;}
        bool CopyCompatibleShadowLoadCause();
}
}
