namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A structural model: the objects of a repository, or of an application, in memory.
    /// </summary>
    public interface IIsmModel
    {
        /// <summary>
        /// The substructure that new objects are assigned to.
        /// </summary>
        IIsmSubStructure ActiveSubStructure { get; set; }

        /// <summary>
        /// The Add methods take the new object's id; a null id has one generated.
        /// </summary>
        IIsmStory AddStory(string id);

        IIsmSubStructure AddSubStructure(string id);

        IIsmConcrete AddConcrete(string id);

        IIsmRebarMaterial AddRebarMaterial(string id);

        IIsmParametricSection AddParametricSection(string id, IsmParametricShapeKind shapeKind);

        IIsmCurveMember AddCurveMember(string id);

        IIsmSurfaceMember AddSurfaceMember(string id);

        /// <summary>
        /// Adds a load case without cause or loads; the application fills it from its own loading.
        /// </summary>
        IIsmLoadCase AddLoadCase(string id);

        /// <summary>
        /// Null when no object has the id.
        /// </summary>
        IIsmObject FindObject(string id);

        IIsmStory FindStory(string id);

        IIsmSubStructure FindSubStructure(string id);

        /// <summary>
        /// Removes the object and the objects that depend on it.
        /// </summary>
        void RemoveObject(IIsmObject ismObject);

        void RemoveUnusedConcretes();

        void RemoveUnusedRebarMaterials();

        void RemoveUnusedSections();

        /// <summary>
        /// Builds the nodes where members meet: points within the horizontal and vertical tolerances are one node,
        /// and a node is kept when at least minimumMemberCount members meet there.
        /// </summary>
        void FixNodes(int horizontalTolerance, int verticalTolerance, int minimumMemberCount);

        System.Collections.Generic.IList<IIsmObject> GetObjects();

        System.Collections.Generic.IList<IIsmStory> GetStories();

        System.Collections.Generic.IList<IIsmSubStructure> GetSubStructures();

        System.Collections.Generic.IList<IIsmNode> GetNodes();

        System.Collections.Generic.IList<IIsmConcrete> GetConcretes();

        System.Collections.Generic.IList<IIsmCurveMember> GetCurveMembers();

        System.Collections.Generic.IList<IIsmSurfaceMember> GetSurfaceMembers();

        System.Collections.Generic.IList<IIsmLoadCase> GetLoadCases();

        System.Collections.Generic.IList<IIsmAreaSurfaceRebar> GetAreaSurfaceRebars();

        System.Collections.Generic.IList<IIsmConcentratedSurfaceRebar> GetConcentratedSurfaceRebars();

        System.Collections.Generic.IList<IIsmCircleParallelRebar> GetCircleParallelRebars();

        System.Collections.Generic.IList<IIsmCustomParallelRebar> GetCustomParallelRebars();

        System.Collections.Generic.IList<IIsmGridParallelRebar> GetGridParallelRebars();

        System.Collections.Generic.IList<IIsmLayerParallelRebar> GetLayerParallelRebars();

        System.Collections.Generic.IList<IIsmRectangleParallelRebar> GetRectangleParallelRebars();

        System.Collections.Generic.IList<IIsmCircleTieRebar> GetCircleTieRebars();

        System.Collections.Generic.IList<IIsmCustomPerpendicularRebar> GetCustomPerpendicularRebars();

        System.Collections.Generic.IList<IIsmDiamondTieRebar> GetDiamondTieRebars();

        System.Collections.Generic.IList<IIsmLappedTopRectangleTieRebar> GetLappedTopRectangleTieRebars();

        System.Collections.Generic.IList<IIsmOpenUTieRebar> GetOpenUTieRebars();

        System.Collections.Generic.IList<IIsmRectangleTieRebar> GetRectangleTieRebars();

        System.Collections.Generic.IList<IIsmSpiralTieRebar> GetSpiralTieRebars();

        System.Collections.Generic.IList<IIsmStraightPerpendicularRebar> GetStraightPerpendicularRebars();
    }
}
