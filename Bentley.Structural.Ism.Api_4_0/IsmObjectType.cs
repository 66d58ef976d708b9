namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// The kind of an ISM object (IIsmObject.IsmType). The codes are those that the keeper list of
    /// StandardConceptFilter gives. Each kind is one value; the other spellings that the files use are
    /// aliases of it.
    /// </summary>
    public enum IsmObjectType
    {
        /// <summary>
        /// No kind; no object has it.
        /// </summary>
        Unset = 0,
        /// <summary>
        /// Area surface rebar.
        /// </summary>
        ConcreteCastLayout = 50,
        /// <summary>
        /// Built-up section.
        /// </summary>
        ComplexSection = 100,
        /// <summary>
        /// Component of a built-up section.
        /// </summary>
        PrefabricatedComponent = 200,
        /// <summary>
        /// Concentrated surface rebar.
        /// </summary>
        BarGroup = 250,
        /// <summary>
        /// Concrete.
        /// </summary>
        Material = 300,
        /// <summary>
        /// Force along a curve of a member.
        /// </summary>
        UniformForceMemberLoad = 400,
        CurveMember = 700,
        Shape = 900,
        ClosedUTieRebarLayer = 1170,
        LoadCase = 1200,
        /// <summary>
        /// Node.
        /// </summary>
        PrefabricatedSegmentFamily = 1235,
        /// <summary>
        /// Open U tie rebar.
        /// </summary>
        BarMatLayer = 1270,
        PointForceMemberLoad = 1400,
        /// <summary>
        /// Rebar material.
        /// </summary>
        Rebar = 1830,
        /// <summary>
        /// Rectangle tie rebar.
        /// </summary>
        ContinuousRegionBarMatLayer = 1860,
        Story = 2400,
        /// <summary>
        /// Straight perpendicular rebar.
        /// </summary>
        LinearConfinementRebarLayer = 2420,
        SubStructure = 2450,
        /// <summary>
        /// Constant section, such as a parametric section.
        /// </summary>
        SectionShape = 2500,
        /// <summary>
        /// Force over a region of a surface member, given at three reference points.
        /// </summary>
        PolyPointForceMemberLoad = 2600,
        SurfaceMember = 2700,
        SurfaceMemberModifier = 2800,
        SurfaceMemberOpening = 2900,
        CfsSection = 3000,
        /// <summary>
        /// Varying section.
        /// </summary>
        SegmentSection = 3100,
        /// <summary>
        /// Segment of a varying section.
        /// </summary>
        UniformVariableSegmentSection = 3200,
        IsmObjectTypeCircularSegmentCutSectionCut = 3300,
        IsmObjectTypeLinearCutSectionCut = 3400,

        IsmLayer = Story,
        IsmPhysicalMember = CurveMember,
        IsmObjectTypeCurveMember = CurveMember,
        IsmObjectTypeConstantSection = SectionShape,
        IsmObjectTypeVaryingSection = SegmentSection,
        IsmObjectTypeBuiltUpSectionComponent = PrefabricatedComponent,
    }
}
