using System;
using System.Collections.Generic;
using Bentley.Structural;
using Bentley.Structural.Ism.Api_4_0;
using System.Diagnostics;

namespace Bentley.Structural.Concept
{
    public class StandardConceptFilter : IsmModelFilterByMap
    {
        //
        //             Standard Conceptual Model Content Keeper List
        //
        // The StandardConceptFilter constructor registers the following keeper
        // object types and their properties.  The sequence modification of these
        // values will have no effect on the filtering behavior.
        //
        //     2450			SubStructure
        //     300		Material (Concrete)
        //     2400		                Story
        //     2700		SurfaceMember (Slab) or (Wall)
        //     2800		SurfaceMemberModifier
        //     2900		SurfaceMemberOpening
        //     700		CurveMember (Beam) or (Column)
        //     2500		                SectionShape
        //     3000		Section (CFS)
        //     900		                SectionShape
        //     100		PrefabricatedComponent
        //     200		PrefabricatedSection
        //     3100		SegmentSection
        //     3200		UniformVariableSegmentSection
        //     1235		                PrefabricatedSegmentFamily
        //     1200		LoadCase
        //     1400		PointLoadOnCurve (Rebar Support Load)
        //     400		                UniformLoadOnCurve (Rebar Support Load)
        //     2600		PolyPointLoadOnCurve (Rebar Support Load)
        //     1830		                Rebar
        //     50		ConcreteCastLayout
        //     250		BarGroup
        //     1270		BarMatLayer
        //     1860		ContinuousRegionBarMatLayer
        //     2420		LinearConfinementRebarLayer
        //     1170		ClosedUTieRebarLayer
        //

        // Safety value in radians to account for slanted Beams
        private const double cOrientRadTolerance = 0.01;
     
        /// <summary>Filter Mode</summary>
        public enum FilterMode
        {
            InfoOnly = 0,
            CreateConcept,
            UpdateConcept,
            UpdateIsmFromConcept,
            UpdateIsmFromRss,
            Verification,
            // The names the application uses (Module1.AccessorsAndReading.cs): the modes between these
            // two take a story id.
            FilterByDefaultIsmStory = InfoOnly,
            FilterByLevel = Verification,
        }

        /// <summary>
        /// if Filter.SupportMembers with this value, then filter.KeepObject will return false for
        /// all Support rebar and Support members.
        /// </summary>
        public enum FilterSupportMembers
        {
            KeepSupportMembers = 0,
            RemoveSupportMembers,
            IncludeSupportMembers = KeepSupportMembers,
        }

        public enum FilterBalanceLoadCase
        {
            KeepBalanceLoadCase = 0,
            RemoveBalanceLoadCase,
            IncludeOnlyBalanceLoadCases = KeepBalanceLoadCase,
        }

        public enum FilterWaitForDebug
        {
            WaitForDebug = 0,
            NoWaitForDebug,
        }

        private string m_storyId;
        private string m_subStructureId;
        private string m_storyName;
        private string m_subStructureName;
        private bool m_keepAllStories;
        private bool m_keepAllSubStructs;
        private IIsmStory m_importStory;
        private IIsmSubStructure m_importSubStructure;
        private FilterMode m_filterMode;
        private FilterSupportMembers m_filterSupportMembers;
        private FilterBalanceLoadCase m_filterBalanceLoadCase;
        private bool m_issuedResetStoryWarning;
        private FilterWaitForDebug m_waitForDebug = FilterWaitForDebug.NoWaitForDebug;
        /// <summary>
        /// Cosine of cOrientRadTolerance, set once in the static constructor. A beam's unit
        /// orientation must have Z at or above this value. Example: Math.Cos(0.01) ≈ 0.99995, so an
        /// orientation tilted more than about 0.57 degrees from +Z fails the check.
        /// </summary>
        static private double cOrientDotProductTolerance;

        static StandardConceptFilter()
        {
            cOrientDotProductTolerance = Math.Cos(cOrientRadTolerance);
        }

        public StandardConceptFilter()
            : base()
        {
            AddKeeperObjectType(IsmObjectType.SubStructure);
            AddKeeperProperty(IsmObjectType.SubStructure, "Objects");
            AddKeeperProperty(IsmObjectType.SubStructure, "Name");
            //
            AddKeeperObjectType(IsmObjectType.Material);
            AddKeeperProperty(IsmObjectType.Material, "CompressiveStrengthTest");
            AddKeeperProperty(IsmObjectType.Material, "CompressiveStrength");
            AddKeeperProperty(IsmObjectType.Material, "ElasticModulusCalc");
            AddKeeperProperty(IsmObjectType.Material, "FirstLoadCompressiveStrength");
            AddKeeperProperty(IsmObjectType.Material, "FirstLoadSpecifiedElasticModulus");
            AddKeeperProperty(IsmObjectType.Material, "PoissonsRatio");
            AddKeeperProperty(IsmObjectType.Material, "SpecifiedElasticModulus");
            AddKeeperProperty(IsmObjectType.Material, "UnitMass");
            AddKeeperProperty(IsmObjectType.Material, "UnitMassForLoads");
            AddKeeperProperty(IsmObjectType.Material, "Name");
            //
            AddKeeperObjectType(IsmObjectType.Story);
            AddKeeperProperty(IsmObjectType.Story, "ReferenceElevation");
            AddKeeperProperty(IsmObjectType.Story, "Name");
            //
            AddKeeperObjectType(IsmObjectType.SurfaceMember);
            AddKeeperProperty(IsmObjectType.SurfaceMember, "Name");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "BendingBehavior");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "Location");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "LoadResistance");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "Material");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "Offset");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "PlacementSurface");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "RAxisOrientation");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "Story");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "SystemKind");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "Thickness");
            AddKeeperProperty(IsmObjectType.SurfaceMember, "Use");
            //
            AddKeeperObjectType(IsmObjectType.SurfaceMemberModifier);
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "Name");
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "ModificationPriority");
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "SurfaceMember");
            // Modifiers = Holes/Openings
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "BendingBehavior");
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "Location");
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "Material");
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "Offset");
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "PlacementSurface");
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "RAxisOrientation");
            AddKeeperProperty(IsmObjectType.SurfaceMemberModifier, "Thickness");
            //
            AddKeeperObjectType(IsmObjectType.SurfaceMemberOpening);
            AddKeeperProperty(IsmObjectType.SurfaceMemberOpening, "Name");
            AddKeeperProperty(IsmObjectType.SurfaceMemberOpening, "SurfaceMember");
            AddKeeperProperty(IsmObjectType.SurfaceMemberOpening, "Location");
            //
            AddKeeperObjectType(IsmObjectType.CurveMember);
            AddKeeperProperty(IsmObjectType.CurveMember, "Name");
            AddKeeperProperty(IsmObjectType.CurveMember, "LoadResistance");
            AddKeeperProperty(IsmObjectType.CurveMember, "Location");
            AddKeeperProperty(IsmObjectType.CurveMember, "Orientation");
            AddKeeperProperty(IsmObjectType.CurveMember, "Story");
            AddKeeperProperty(IsmObjectType.CurveMember, "Use");
            AddKeeperProperty(IsmObjectType.CurveMember, "Material");
            AddKeeperProperty(IsmObjectType.CurveMember, "MirrorShapeAboutYAxis");
            AddKeeperProperty(IsmObjectType.CurveMember, "PlacementPoint");
            AddKeeperProperty(IsmObjectType.CurveMember, "Rotation");
            AddKeeperProperty(IsmObjectType.CurveMember, "Section");
            AddKeeperProperty(IsmObjectType.CurveMember, "SystemKind");
            AddKeeperProperty(IsmObjectType.CurveMember, "RAxisRotationFixity1");
            AddKeeperProperty(IsmObjectType.CurveMember, "RAxisRotationFixity2");
            AddKeeperProperty(IsmObjectType.CurveMember, "SAxisRotationFixity1");
            AddKeeperProperty(IsmObjectType.CurveMember, "SAxisRotationFixity2");
            AddKeeperProperty(IsmObjectType.CurveMember, "TAxisRotationFixity1");
            AddKeeperProperty(IsmObjectType.CurveMember, "TAxisRotationFixity2");
            AddKeeperProperty(IsmObjectType.CurveMember, "RAxisTranslationFixity1");
            AddKeeperProperty(IsmObjectType.CurveMember, "RAxisTranslationFixity2");
            AddKeeperProperty(IsmObjectType.CurveMember, "SAxisTranslationFixity1");
            AddKeeperProperty(IsmObjectType.CurveMember, "SAxisTranslationFixity2");
            AddKeeperProperty(IsmObjectType.CurveMember, "TAxisTranslationFixity1");
            AddKeeperProperty(IsmObjectType.CurveMember, "TAxisTranslationFixity2");
            //
            AddKeeperObjectType(IsmObjectType.SectionShape);
            AddKeeperProperty(IsmObjectType.SectionShape, "Name");
            AddKeeperProperty(IsmObjectType.SectionShape, "Shape");
            AddKeeperProperty(IsmObjectType.SectionShape, "UsedByCurveMembers");
            //
            AddKeeperObjectType(IsmObjectType.CfsSection);
            AddKeeperProperty(IsmObjectType.CfsSection, "Name");
            AddKeeperProperty(IsmObjectType.CfsSection, "SectionName");
            AddKeeperProperty(IsmObjectType.CfsSection, "UsedByCurveMembers");
            //
            AddKeeperObjectType(IsmObjectType.Shape);
            AddKeeperProperty(IsmObjectType.Shape, "Name");
            AddKeeperProperty(IsmObjectType.Shape, "Shape");
            AddKeeperProperty(IsmObjectType.Shape, "UsedByCurveMembers");
            //
            AddKeeperObjectType(IsmObjectType.ComplexSection);
            AddKeeperProperty(IsmObjectType.ComplexSection, "Name");
            AddKeeperProperty(IsmObjectType.ComplexSection, "Components");
            AddKeeperProperty(IsmObjectType.ComplexSection, "UsedByCurveMembers");
            //
            AddKeeperObjectType(IsmObjectType.PrefabricatedComponent);
            AddKeeperProperty(IsmObjectType.PrefabricatedComponent, "Name");
            AddKeeperProperty(IsmObjectType.PrefabricatedComponent, "Section");
            //
            AddKeeperObjectType(IsmObjectType.SegmentSection);
            AddKeeperProperty(IsmObjectType.SegmentSection, "Name");
            AddKeeperProperty(IsmObjectType.SegmentSection, "Segments");
            AddKeeperProperty(IsmObjectType.SegmentSection, "UsedByCurveMembers");
            //
            AddKeeperObjectType(IsmObjectType.UniformVariableSegmentSection);
            AddKeeperProperty(IsmObjectType.UniformVariableSegmentSection, "Name");
            AddKeeperProperty(IsmObjectType.UniformVariableSegmentSection, "StartSection");
            //
            AddKeeperObjectType(IsmObjectType.PrefabricatedSegmentFamily);
            AddKeeperProperty(IsmObjectType.PrefabricatedSegmentFamily, "Name");
            AddKeeperProperty(IsmObjectType.PrefabricatedSegmentFamily, "Location");
            AddKeeperProperty(IsmObjectType.PrefabricatedSegmentFamily, "Members");
            //
            AddKeeperObjectType(IsmObjectType.LoadCase);
            AddKeeperProperty(IsmObjectType.LoadCase, "Name");
            AddKeeperProperty(IsmObjectType.LoadCase, "AnalysisKind");
            AddKeeperProperty(IsmObjectType.LoadCase, "IncludesSelfWeightLoads");
            AddKeeperProperty(IsmObjectType.LoadCase, "LoadCause");
            AddKeeperProperty(IsmObjectType.LoadCase, "Loads");
            //
            AddKeeperObjectType(IsmObjectType.PointForceMemberLoad);
            AddKeeperProperty(IsmObjectType.PointForceMemberLoad, "Name");
            AddKeeperProperty(IsmObjectType.PointForceMemberLoad, "Force");
            AddKeeperProperty(IsmObjectType.PointForceMemberLoad, "Location");
            AddKeeperProperty(IsmObjectType.PointForceMemberLoad, "Moment");
            AddKeeperProperty(IsmObjectType.PointForceMemberLoad, "UseProjectedScale");
            AddKeeperProperty(IsmObjectType.PointForceMemberLoad, "Member");
            AddKeeperProperty(IsmObjectType.PointForceMemberLoad, "LoadCase");
            //
            AddKeeperObjectType(IsmObjectType.UniformForceMemberLoad);
            AddKeeperProperty(IsmObjectType.UniformForceMemberLoad, "Name");
            AddKeeperProperty(IsmObjectType.UniformForceMemberLoad, "Force0"); // Uniform case only
            AddKeeperProperty(IsmObjectType.UniformForceMemberLoad, "Force1"); // Rebar includes this.
            AddKeeperProperty(IsmObjectType.UniformForceMemberLoad, "Location");
            AddKeeperProperty(IsmObjectType.UniformForceMemberLoad, "Moment0"); // Uniform case only
            AddKeeperProperty(IsmObjectType.UniformForceMemberLoad, "Moment1"); // Rebar includes this.
            AddKeeperProperty(IsmObjectType.UniformForceMemberLoad, "UseProjectedScale");
            AddKeeperProperty(IsmObjectType.UniformForceMemberLoad, "Member");
            AddKeeperProperty(IsmObjectType.UniformForceMemberLoad, "LoadCase");
            //
            AddKeeperObjectType(IsmObjectType.PolyPointForceMemberLoad);
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "Name");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "Force0");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "Force1");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "Force2");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "Location");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "Moment0");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "Moment1");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "Moment2");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "ReferencePoint0");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "ReferencePoint1");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "ReferencePoint2");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "UseProjectedScale");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "Member");
            AddKeeperProperty(IsmObjectType.PolyPointForceMemberLoad, "LoadCase");
            //
            AddKeeperObjectType(IsmObjectType.Rebar);
            AddKeeperProperty(IsmObjectType.Rebar, "Name");
            AddKeeperProperty(IsmObjectType.Rebar, "Area");
            AddKeeperProperty(IsmObjectType.Rebar, "Coating");
            AddKeeperProperty(IsmObjectType.Rebar, "Diameter");
            AddKeeperProperty(IsmObjectType.Rebar, "Surface");
            AddKeeperProperty(IsmObjectType.Rebar, "YieldStress");
            //
            AddKeeperObjectType(IsmObjectType.ConcreteCastLayout);
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "ConsiderMemberOpenings");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "EndAndSideCover");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "LayoutBoundary");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "Name");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "BarDirection");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "BarSpacing");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "EndHookDirection");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "StartHookDirection");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "EndHook");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "Material");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "StartHook");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "Use");
            AddKeeperProperty(IsmObjectType.ConcreteCastLayout, "Name");
            //
            AddKeeperObjectType(IsmObjectType.BarGroup);
            AddKeeperProperty(IsmObjectType.BarGroup, "BarCount");
            AddKeeperProperty(IsmObjectType.BarGroup, "BarLength");
            AddKeeperProperty(IsmObjectType.BarGroup, "LayoutDirection");
            AddKeeperProperty(IsmObjectType.BarGroup, "LayoutPoint");

            AddKeeperProperty(IsmObjectType.BarGroup, "BarDirection");
            AddKeeperProperty(IsmObjectType.BarGroup, "BarSpacing");
            AddKeeperProperty(IsmObjectType.BarGroup, "EndHookDirection");
            AddKeeperProperty(IsmObjectType.BarGroup, "StartHookDirection");
            //
            AddKeeperProperty(IsmObjectType.BarGroup, "EndHook");
            AddKeeperProperty(IsmObjectType.BarGroup, "Material");
            AddKeeperProperty(IsmObjectType.BarGroup, "StartHook");
            AddKeeperProperty(IsmObjectType.BarGroup, "Use");
            AddKeeperProperty(IsmObjectType.BarGroup, "Name");
            //
            AddKeeperObjectType(IsmObjectType.BarMatLayer);
            AddKeeperProperty(IsmObjectType.BarMatLayer, "BarCount");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "BarShape");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "Depth");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "LayoutPath");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "Spacing");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "SAxis");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "TAxis");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "Width");
            // From Rebar LayerBase
            AddKeeperProperty(IsmObjectType.BarMatLayer, "EndHook");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "Material");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "StartHook");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "Use");
            AddKeeperProperty(IsmObjectType.BarMatLayer, "Name");
            //
            AddKeeperObjectType(IsmObjectType.ContinuousRegionBarMatLayer);
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "BarCount");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "BarShape");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "Depth");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "LayoutPath");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "Spacing");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "SAxis");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "TAxis");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "Width");
            // From Rebar LayerBase
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "EndHook");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "Material");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "StartHook");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "Use");
            AddKeeperProperty(IsmObjectType.ContinuousRegionBarMatLayer, "Name");           
            //
            AddKeeperObjectType(IsmObjectType.LinearConfinementRebarLayer);
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "Length");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "BarCount");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "BarShape");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "LayoutPath");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "Spacing");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "SAxis");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "TAxis");
            // From Rebar LayerBase
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "EndHook");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "Material");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "StartHook");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "Use");
            AddKeeperProperty(IsmObjectType.LinearConfinementRebarLayer, "Name");
            //
            AddKeeperObjectType(IsmObjectType.ClosedUTieRebarLayer);
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "Width");
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "BarCount");
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "EndHookDirections");
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "LayoutPath");
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "StartHookDirections");
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "TAxis");
            // From Rebar LayerBase
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "EndHook");
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "Material");
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "StartHook");
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "Use");
            AddKeeperProperty(IsmObjectType.ClosedUTieRebarLayer, "Name");
        }

        /// <summary>
        /// Declare the filter's transfer interface: model in, model out.
        /// </summary>
        /// <param name="ismModel"></param>
        public override void FilterModel(IIsmModel ismModel)
        {
            if (m_waitForDebug == FilterWaitForDebug.WaitForDebug)
                Debugger.Break();
            // Units are fixed before any pass, so every length read or written during filtering is
            // in centimetres, every force in kilograms, and every angle in degrees.
            IsmApi.SetApiUnits(IsmLengthUnit.Centimeter, IsmForceUnit.Kilogram, IsmMassUnit.Kilogram,
                IsmAngleUnit.Degree, IsmTemperatureUnit.Centigrade);
            // Order matters. PreFilterModel resolves the import story and substructure that
            // KeepObject relies on during base.FilterModel. PostFilterModel then prunes the model
            // that pass produced.
            PreFilterModel(ismModel);
            base.FilterModel(ismModel);
            PostFilterModel(ismModel);
        }

        /// <summary>
        /// Initialize filter by providing initialize string for filter
        /// </summary>
        /// <param name="initializerString"></param>
        /// <remarks>
        /// When running a filter from a glue file, the line
        /// FILTER=S,StandardConceptFilter.IsmFilters.StandardConceptFilter
        /// {
        ///   "id:{fd8e6c66-e69c-4983-a7ca-38fbe786eb12}
        ///   "name:""Level 4"""
        ///   "mode:CreateConcept"
        /// }
        /// 
        /// must be included in the section for importing a conceptual model.  the indicated
        /// story name will be searched for in the source file, and converted to an Id in the
        /// filter.
        /// </remarks>
        public override void Initialize(string initializerString)
        {
            // These fields are reset on every call. m_filterMode and m_waitForDebug are not reset,
            // so they keep their value from an earlier call, or the field default, unless a token
            // sets them again.
            m_storyId = null;
            m_subStructureId = null;
            m_storyName = null;
            m_subStructureName = null;
            m_keepAllStories = false;
            m_keepAllSubStructs = false;
            // Removing support members is the default. Without a KeepSupportMembers token,
            // RejectWall, RejectColumn and RejectNode reject every wall, column and node.
            m_filterSupportMembers = FilterSupportMembers.RemoveSupportMembers;
            m_filterBalanceLoadCase = FilterBalanceLoadCase.RemoveBalanceLoadCase;
            m_issuedResetStoryWarning = false;

            // Where initializerString = "id:{fd8e6c66-e69c-4983-a7ca-38fbe786eb12}, name:"Level 4", MapFile:\DgnFilters\RssImportMap.xml, etc...
            string[] args = initializerString.Split(null);
            ParseEnumArgs(args);
            switch (m_filterMode)
            {
                case FilterMode.CreateConcept:
                    m_storyId = ParseStoryId(initializerString);
                    m_subStructureId = ParseSubStructureId(initializerString);
                    break;
                case FilterMode.UpdateConcept:
                    m_storyId = ParseStoryId(initializerString);
                    m_subStructureId = ParseSubStructureId(initializerString);
                    break;
                case FilterMode.UpdateIsmFromConcept:
                    m_storyId = ParseStoryId(initializerString);
                    m_subStructureId = ParseSubStructureId(initializerString);
                    break;
                case FilterMode.UpdateIsmFromRss:
                    m_storyId = ParseStoryId(initializerString);
                    m_subStructureId = ParseSubStructureId(initializerString);
                    // UpdateIsmFromRss keeps every story. This makes RejectStory, RejectMember,
                    // RemoveSlabsAndBeamsNotOnStory and the column fixity pass all return early,
                    // so members are not trimmed by story.
                    m_keepAllStories = true; // Defer to level in Initialize map.
                    // Tuned for UpdateIsmFromRss
                    m_filterSupportMembers = FilterSupportMembers.RemoveSupportMembers;
                    m_filterBalanceLoadCase = FilterBalanceLoadCase.RemoveBalanceLoadCase;
     
                    break;
                // In Verification mode, a missing name means "keep all" instead of "find nothing".
                // The other modes leave the flag false, so a missing id there leaves the import
                // story null.
                case FilterMode.Verification:
                    m_storyName = ParseStoryName(initializerString);
                    if (m_storyName == null)
                        m_keepAllStories = true;
                    m_subStructureName = ParseSubStructureName(initializerString);
                    if (m_subStructureName == null)
                        m_keepAllSubStructs = true;
                    break;
                case FilterMode.InfoOnly:    
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each whitespace token is compared against the exact, case-sensitive member names of each
        /// enum. When a token names the same enum more than once, the later token wins. Tokens that
        /// match no name are ignored.
        /// </summary>
        private void ParseEnumArgs(string[] args)
        {
            foreach (var arg in args)
            {
                if (Enum.IsDefined(typeof(FilterMode), arg))
                    this.m_filterMode = (FilterMode) Enum.Parse(typeof(FilterMode), arg);
                if (Enum.IsDefined(typeof(FilterSupportMembers), arg))
                    this.m_filterSupportMembers = (FilterSupportMembers) Enum.Parse(typeof(FilterSupportMembers), arg);
                if (Enum.IsDefined(typeof(FilterBalanceLoadCase), arg))
                    this.m_filterBalanceLoadCase = (FilterBalanceLoadCase)Enum.Parse(typeof(FilterBalanceLoadCase), arg);
                if (Enum.IsDefined(typeof(FilterWaitForDebug), arg))
                    this.m_waitForDebug = (FilterWaitForDebug)Enum.Parse(typeof(FilterWaitForDebug), arg);
            }
        }

        /// <summary>
        /// Returns the text between the first startDelim after "keyword:" and the next endDelim.
        /// Example: "id:{abc}" with "{" and "}" gives "abc". Keyword matching is case-sensitive and
        /// uses the first occurrence only, which is why "name:" does not match inside
        /// "SubStructureName:" and "id:" does not match inside "SubStructureId:".
        /// </summary>
        private string ParseInitParam(string initString, string keyword, string startDelim, string endDelim)
        {
            string match = keyword + ":";
            int matchIndex = initString.IndexOf(match);
            if (matchIndex >= 0)
            {
                // If startDelim is missing, IndexOf returns -1 and startIndex becomes
                // startDelim.Length - 1 (0 for a one-character delimiter). The matchIndex <
                // startIndex test then fails and null is returned. A missing endDelim gives -1 and
                // fails the second test in the same way.
                int startDelimIndex = initString.IndexOf(startDelim, matchIndex + 1);
                int startIndex = startDelimIndex + startDelim.Length;
                int endIndex = initString.IndexOf(endDelim, startIndex);
                // An empty value, as in "id:{}", gives startIndex == endIndex and returns null,
                // not an empty string.
                if (matchIndex < startIndex && startIndex < endIndex)
                    return initString.Substring(startIndex, endIndex - startIndex);
            }
            return null;
        }

        private string ParseStoryId(string initString)
        {
            return ParseInitParam(initString, "id", "{", "}");
        }

        private string ParseSubStructureId(string initString)
        {
            return ParseInitParam(initString, "SubStructureId", "{", "}");
        }

        private string ParseSubStructureName(string initString)
        {
            return ParseInitParam(initString, "SubStructureName", "\"", "\"");
        }

        private string ParseStoryName(string initString)
        {
            return ParseInitParam(initString, "name", "\"", "\"");
        }

        private bool ParseBoolean(string initString, string keyword)
        {
            int matchIndex = initString.IndexOf(keyword);
            if (matchIndex >= 0)
            {
                int startIndex = matchIndex + keyword.Length;
                if (initString.IndexOf("true", startIndex) == startIndex)
                    return true;
                if (initString.IndexOf("false", startIndex) == startIndex)
                    return false;
            }
            return false;
        }

        private double MinColumnHeight()
        {
            return 500;
        }

        private double MinWallHeight()
        {
            return 500;
        }

        private double MinWallLength()
        {
            return 100;
        }

        /// <summary>
        /// In InfoOnly mode the import story and substructure stay at whatever they were before,
        /// but story references are still cleaned and nodes are still fixed.
        /// </summary>
        private void PreFilterModel(IIsmModel model)
        {
            if (m_filterMode != FilterMode.InfoOnly)
            {
                // Precedence is keep-all, then id, then name. If a lookup finds nothing,
                // m_importStory becomes whatever FindStory or FindStoryByName returns for a miss.
                // With story filtering active, RejectMember then rejects every member when that
                // value is null.
                if (m_keepAllStories)
                    m_importStory = null;
                else if (m_storyId != null)
                    m_importStory = model.FindStory(m_storyId);
                else if (m_storyName != null)
                    m_importStory = IsmUtil.FindStoryByName(model, m_storyName);
                if (m_keepAllSubStructs)
                    m_importSubStructure = null;
                else if (m_subStructureId != null)
                    m_importSubStructure = model.FindSubStructure(m_subStructureId);
                else if (m_subStructureName != null)
                    m_importSubStructure = IsmUtil.FindSubStructureByName(model, m_subStructureName);
            }

            // This runs before the base filter, so the cleared Story values are what KeepObject
            // and the later story comparisons see.
            CleanupStoryReferences(model);
            // Only an empty node set triggers FixNodes. A model that already has nodes keeps them
            // as they are until PostFilterNodes.
            if (model.GetNodes().Count == 0)
                model.FixNodes(50 / 2, 50 / 2, 1);
        }

        private void CleanupStoryReferences(IIsmModel model)
        {
            // Story lost or unimportant references to members not filtered.
            int numResets = 0;
            // Only beams and slabs or footings keep their Story. Every other member, such as walls
            // and columns, has it cleared. This leaves beams and slabs or footings as the only
            // members compared by Story in RemoveSlabsAndBeamsNotOnStory.
            foreach (var obj in model.GetObjects())
            {
                IIsmMember mbr = obj as IIsmMember;
                if (mbr != null && !IsmUtil.IsBeam(mbr) && !IsmUtil.IsSlabOrFooting(mbr) && mbr.Story != null)
                {
                    mbr.Story = null;
                    numResets++;
                }
            }
        }

        [Conditional("DEBUG")]
        private void StoryResetWarning(int numStoryResets)
        {
            if (!m_issuedResetStoryWarning && numStoryResets > 0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendFormat("{0} Member Story Properties reset.", numStoryResets);
                System.Windows.Forms.MessageBox.Show(sb.ToString(), "Story Properties Reset",
                    System.Windows.Forms.MessageBoxButtons.OK);
                m_issuedResetStoryWarning = true;
            }
        }

        [Conditional("DEBUG")]
        private void TraceMemberStory(IIsmModel model, string message)
        {
            var mbr = model.FindObject("fe91a2b2-34f3-42f6-8fd8-1b4ff3cea7a7");
        }


        [Conditional("DEBUG")]
        private void TraceMemberStory(IIsmMember member, string message)
        {
            if (member == null)
                return; // This should never happen when used by PostFilterModel.
            if (!member.Id.Equals("fe91a2b2-34f3-42f6-8fd8-1b4ff3cea7a7"))
                return;
            if (member.Story == null)
                return; // .Story == null even after assignment.
            string storyName;
            if (member.Story.Name == null)
                storyName = member.Story.ShortId + " (no name)";
            else
                storyName = member.Story.Name;
        }

       /// <summary>
       /// Steps run in a fixed order. Members are pruned first, so the RemoveUnused calls can drop
       /// materials and sections that only removed members used. Load cases are pruned after that.
       /// Nodes are removed last, after the column pass has read NodeConnectedMembers.
       /// </summary>
       private void PostFilterModel(IIsmModel model)
        {
            if (m_filterMode != FilterMode.InfoOnly)
            {
                // Columns are processed before slabs and beams on other stories are removed, so
                // the column can still see the beams and slabs at its ends when deciding which
                // fixities to keep.
                FilterAllColumnConnectionsAndFixities(model);
                RemoveSlabsAndBeamsNotOnStory(model);
                RemoveMembersNotTouchingImportStory(model);
                RemovePerpendicularRebars(model);
            }
            model.RemoveUnusedConcretes();
            model.RemoveUnusedRebarMaterials();
            model.RemoveUnusedSections();
            PostFilterLoadCases(model);
            // Outside InfoOnly, every node is removed from the output, including nodes that
            // RejectNode kept during the base pass.
            if (m_filterMode != FilterMode.InfoOnly)
            {
                PostFilterNodes(model);
            }
        }

        private void RemoveMembersNotTouchingImportStory(IIsmModel model)
        {
            // Removing one member can leave others no longer touching the import story, so removal
            // repeats until a pass removes nothing. It is capped at five passes so that chains of
            // dependent members cannot loop without end.
            const int cLimitSearchLoop = 5;            
            for (int iLoop = 0; iLoop < cLimitSearchLoop; iLoop++)
            {
                // The || short-circuits, so curve members are only scanned in a pass where no
                // surface member was removed. If surface members are still being removed, the loop
                // can end after five passes with curve members not yet scanned.
                bool membersRemoved = RemoveMembersNotTouchingImportStory(model, model.GetSurfaceMembers()) ||
                    RemoveMembersNotTouchingImportStory(model, model.GetCurveMembers());
                if (!membersRemoved)
                    return;
            }
        }

        private bool RemoveMembersNotTouchingImportStory<T>(IIsmModel model, IList<T> memberList)
            where T : IIsmMember
        {
            if (m_keepAllStories)
                return false;
            bool anyDeleted = false;
 
            foreach (T member in memberList)
            {
                if (!member.TouchesOrOnStory(m_importStory))
                {
                    model.RemoveObject(member);
                    anyDeleted = true;
                }
            }

            return anyDeleted;
        }

        private void FilterAllColumnConnectionsAndFixities(IIsmModel model)
        {
            foreach (IIsmCurveMember member in model.GetCurveMembers())
            {
                if (!IsmUtil.IsColumn(member))
                    continue;
                // Columns must exist on import story or span thru/across import story.
                FilterColumnConnectionsAndFixities(member);
            }
        }

        /// <summary>
        /// A column with no connected beam, slab, mat or footing is removed outright. So is one
        /// whose connected beams give no story range. Otherwise each end keeps its fixities only
        /// where KeepColumnEndFixities reports that it should.
        /// </summary>
        private void FilterColumnConnectionsAndFixities(IIsmCurveMember column)
        {
            if (m_keepAllStories)
                return;
 
            // Get Beams & Slabs/Footings
            List<IIsmMember> connectedMembers = new List<IIsmMember>();
            connectedMembers.AddRange(IsmUtil.GetBeams(column.NodeConnectedMembers));
            connectedMembers.AddRange(IsmUtil.GetSlabMatAndFootings(column.NodeConnectedMembers));
            if (connectedMembers.Count == 0)
            {
                column.Model.RemoveObject(column);
                return;
            }

            // Determine connected member story ranges
            Range connectedBeams, connectedMats, connectedFoundations;
            IIsmStory connectedStory1, connectedStory2;
            IsmUtil.GetConnectedStoryRanges(column, connectedMembers, m_importStory,
                out connectedBeams, out connectedStory1, out connectedMats, out connectedStory2, out connectedFoundations);
            if (connectedBeams == null)
            {
                column.Model.RemoveObject(column);
                return;
            }

            // Determine stories at end points.
            IIsmStory startStory = IsmUtil.FindStoryIncludingElevation(column.Location.StartPoint.Z, m_importStory,
                connectedBeams, connectedStory1, connectedMats, connectedStory2, connectedFoundations);
            IIsmStory endStory = IsmUtil.FindStoryIncludingElevation(column.Location.EndPoint.Z, m_importStory,
                connectedBeams, connectedStory1, connectedMats, connectedStory2, connectedFoundations);

            // Remove begin/end fixities if beam, mat, footing or foundation exists at one/both end points
            bool keepFixities1, keepFixities2;
            IsmUtil.KeepColumnEndFixities(column.Location.StartPoint, column.Location.EndPoint,
                startStory, endStory, connectedStory1, connectedStory2, out keepFixities1, out keepFixities2);
            // The flags are inverted because KeepColumnEndFixities reports which ends to keep,
            // while RemoveCurveMemberFixities takes which ends to clear.
            RemoveCurveMemberFixities(column, !keepFixities1, !keepFixities2);
        }

        /// <summary>
        /// Slabs, mats, footings and beams are removed unless their Story is the import story
        /// itself. This is a reference equality test, so a spanning member with a Story elsewhere
        /// is removed even if it touches the import story.
        /// </summary>
        private void RemoveSlabsAndBeamsNotOnStory(IIsmModel model)
        {
            // PTR#787414: Slab/footing extents still needed for load & size analysis
            if (m_keepAllStories)
                return; // No end points to connect spanning members.
            List<IIsmMember> deleteableSlabAndBeams = new List<IIsmMember>(IsmUtil.GetSlabMatAndFootings(model));
            deleteableSlabAndBeams.AddRange(IsmUtil.GetBeams(model));

            foreach (IIsmMember member in deleteableSlabAndBeams)
            {
                if (member.Story != m_importStory)
                    model.RemoveObject(member);
            }
        }

        public void RemovePerpendicularRebars(IIsmModel model)
        {
            RemovePerpendicularRebars(model, model.GetOpenUTieRebars());
            RemovePerpendicularRebars(model, model.GetRectangleTieRebars());
            RemovePerpendicularRebars(model, model.GetStraightPerpendicularRebars());
        }

        /// <summary>
        /// Every item is cast to IIsmPerpendicularRebar, so a list of any other type throws
        /// InvalidCastException. A rebar is kept only when one of its spanning members is a slab or
        /// footing, or is a beam parallel to the rebar layout path's start direction. An empty
        /// Members list always removes the rebar.
        /// </summary>
        public void RemovePerpendicularRebars<T>(IIsmModel model, IList<T> ppRebarList) 
        {
            foreach (T rebarObject in ppRebarList)
            {
                IIsmPerpendicularRebar ppRebar = (IIsmPerpendicularRebar)rebarObject;
                bool removeMe = true;
                IList<IIsmSpanningMember> spanningMembers = ppRebar.Members;
                // The loop stops at the first member that keeps the rebar, because removeMe is
                // part of the loop condition.
                for (int i = 0; removeMe && i < spanningMembers.Count; i++)
                {
                    IIsmMember member = spanningMembers[i];
                    if (IsmUtil.IsSlabOrFooting(member))
                        removeMe = false;
                    else if (IsmUtil.IsBeam(member))
                    {
                        IIsmCurveMember beam = member as IIsmCurveMember;
                        if (IsmUtil.IsParallel(beam.Location.StartDirection, ppRebar.LayoutPath.StartDirection))
                            removeMe = false;
                    }
                }
                
                if (removeMe)
                {
                    model.RemoveObject(ppRebar);
                }
            }
        }

        /// <summary>
        /// Fixed cases are kept only under KeepBalanceLoadCase. Among those, the running best by Id
        /// is kept. Among Dead cases, the running best self-weight case is kept. Balance cases are
        /// always removed. Every other cause is kept as is.
        /// </summary>
        public void PostFilterLoadCases(IIsmModel model)
        {
            IIsmLoadCase bestFixedLoadCase = null;
            IIsmLoadCase bestSelfDeadLoadCase = null;
            foreach (IIsmLoadCase loadCase in model.GetLoadCases())
            {
                IIsmLoadCase keepLoadCase = null;

                switch (loadCase.LoadCause)
                {
                    case IsmLoadCause.Fixed:     // Fixed Dead + Fixed Equipment
                        // Under RemoveBalanceLoadCase, keepLoadCase stays null here, so every
                        // Fixed load case is removed.
                        if (m_filterBalanceLoadCase != FilterBalanceLoadCase.KeepBalanceLoadCase)
                            break;
                        bestFixedLoadCase = BestFixedLoadCase(bestFixedLoadCase, loadCase);
                        keepLoadCase = bestFixedLoadCase;
                        break;

                    case IsmLoadCause.Dead:
                        // Dead case not tuned for Bridging or standalone CONCEPT
                        // Two IIsmLoadCases used to support self-weight calculations
                        bestSelfDeadLoadCase = BestSelfDeadLoadCase(bestSelfDeadLoadCase, loadCase);
                        keepLoadCase = bestSelfDeadLoadCase;
                        break;

                    case IsmLoadCause.Balance:
                        break;

                    default:
                        keepLoadCase = loadCase;
                        break;
                }

                // A case is removed whenever it is not the one chosen for its cause. The
                // comparison is against the running best, so a case that was best when it was
                // visited is not revisited later.
                if (keepLoadCase != loadCase)
                    model.RemoveObject(loadCase);
            }
        }

        public void PostFilterNodes(IIsmModel model)
        {
            foreach (IIsmNode node in model.GetNodes())
            {
                model.RemoveObject(node);
            }
        }

        // FilterLoadCases() support methods.
        public IIsmLoadCase BestFixedLoadCase(IIsmLoadCase bestLoadCase, IIsmLoadCase thisLoadCase)
        {
            if (bestLoadCase == null)
                return thisLoadCase;
            return bestLoadCase.Id.CompareTo(thisLoadCase.Id) > 0 ? thisLoadCase : bestLoadCase;
        }

        /// <summary>
        /// This prefers a case whose IncludesSelfWeightLoads is true, counting null as false. When
        /// both cases agree on self-weight, it falls back to the lower Id, as in BestFixedLoadCase.
        /// </summary>
        public IIsmLoadCase BestSelfDeadLoadCase(IIsmLoadCase bestLoadCase, IIsmLoadCase thisLoadCase)
        {
            if (bestLoadCase == null)
                return thisLoadCase;
            bool keptHasSelfWeight = bestLoadCase.IncludesSelfWeightLoads ?? false;
            bool thisHasSelfWeight = thisLoadCase.IncludesSelfWeightLoads ?? false;

            // Return LoadCase with IncludesSelfWeight true.
            if (keptHasSelfWeight == thisHasSelfWeight)
                return BestFixedLoadCase(bestLoadCase, thisLoadCase);
            return !keptHasSelfWeight ? thisLoadCase : bestLoadCase;
        }


        //
        //                         KeepObject
        //

        public override bool KeepObject(IIsmObject ismObject)
        {
            if (RejectStory(ismObject) || RejectSubStructure(ismObject) ||
                RejectMember(ismObject) || RejectNode(ismObject) ||
                RejectSurfaceMemberModifier(ismObject) ||
                RejectSurfaceMemberOpening(ismObject) ||
                RejectLoadCase(ismObject) || RejectForceMemberLoad(ismObject) ||
                RejectRebar(ismObject))
                return false;
            return base.KeepObject(ismObject);
        }

        /// <summary>
        /// Wall RAxisOrientation is never transferred, whatever the keeper map says. Other member
        /// properties follow the base map.
        /// </summary>
        public override bool KeepObjectProperty(IIsmObject ismObject, string ismPropertyName)
        {
            // Treat orientation as constant vertical down and result in no update
            // to pass external RSS testing.  PTR#806140
            IIsmMember member = ismObject as IIsmMember;
            if (member != null)
            {
                if (IsmUtil.IsWall(member) && ismPropertyName.Equals("RAxisOrientation"))
                    return false;
            }
            return base.KeepObjectProperty(ismObject, ismPropertyName);
        }

        //
        //               Reject Methods
        //


        /// <summary>
        /// Reject object that is not Story.ImportStory object if filtering is performed during the second pass.
        /// </summary>
        protected bool RejectStory(IIsmObject ismObject)
        {
            if (m_keepAllStories)
                return false; // Keep All
            if (m_filterMode == FilterMode.InfoOnly)
                return false; // Keep All
            IIsmStory ismStory = ismObject as IIsmStory;
            if (ismStory == null)
                return false; // Keep All non-stories
 
            // Keep if ismStory is the Story used in filtering.
            return ismStory != m_importStory;
        }

        protected bool RejectSubStructure(IIsmObject ismObject)
        {
            if (m_keepAllSubStructs)
                return false; // Keep All
            // Reject all but the SubStructure used in filtering.
            IIsmSubStructure ismSubStructure = ismObject as IIsmSubStructure;
            if (ismSubStructure == null)
                return false; // Keep all non-substructs
            if (m_filterMode == FilterMode.InfoOnly)
                return false; // Keep All

            // As with stories, a null m_importSubStructure rejects every substructure unless
            // keep-all is set.
            return ismSubStructure != m_importSubStructure;
        }

        /// <summary>
        /// With no import substructure, nothing is rejected on substructure grounds. Otherwise the
        /// object must be assigned to it, and the true argument is passed through to
        /// IsObjectAssigned.
        /// </summary>
        protected bool RejectNotInSubStructure(IIsmObject ismObject)
        {
            if (m_importSubStructure == null)
                return false;
            return !m_importSubStructure.IsObjectAssigned(ismObject, true);
        }

        protected bool RejectMember(IIsmObject ismObject)
        {
            IIsmMember member = ismObject as IIsmMember;
            // Allow members without Story != null following ModelFilter syntax rules.
            if (member == null)
                return false;
            // With story filtering on, a missing import story rejects every member, and a member
            // not touching or lying on the story is rejected before any type-specific checks.
            if (m_filterMode != FilterMode.InfoOnly && !m_keepAllStories)
            {
                if (m_importStory == null)
                    return true;
                if (!member.TouchesOrOnStory(m_importStory))
                    return true;
            }
            return RejectSpanningMember(member);
        }

        protected bool RejectSpanningMember(IIsmObject ismObject)
        {
            IIsmSpanningMember memb = ismObject as IIsmSpanningMember;
            if (memb == null)
                return false;

            // Bracing of either direction is always dropped, before any material or geometry
            // check.
            if (IsmLoadResistance.HorizontalBracing == memb.LoadResistance ||
                IsmLoadResistance.VerticalBracing == memb.LoadResistance)
                return true;
            return RejectSurfaceMember(memb) || RejectCurveMember(memb);
        }

        /// <summary>
        /// Reject a material whose IsmType is not the concrete Material type.
        /// </summary>
        protected bool RejectNonConcreteMaterial(IIsmMaterial material)
        {
            // Only the concrete Material type passes. A null material is not rejected here.
            // Callers handle null through SystemKind.
            return material != null && material.IsmType != IsmObjectType.Material;
        }

        /// <summary>
        /// Without a material, reject the surface member unless its SystemKind is a concrete kind;
        /// otherwise reject a non-concrete material.
        /// </summary>
        protected bool RejectSurfaceMemberMaterialSystemKind(IIsmMaterial material, IsmSurfaceMemberSystemKind? systemKind)
        {
            // With no material, the SystemKind decides. A null SystemKind counts as Undefined and
            // is rejected. Only Concrete and Caisson pass.
            if (material == null)
            {
                IsmSurfaceMemberSystemKind kind = systemKind ?? IsmSurfaceMemberSystemKind.Undefined;
                bool isConcreteSlab = (IsmSurfaceMemberSystemKind.Concrete == kind ||
                    IsmSurfaceMemberSystemKind.Caisson == kind);
                return !isConcreteSlab;
            }
            return RejectNonConcreteMaterial(material);
        }

        /// <summary>
        /// Without a material, reject the curve member unless its SystemKind is a concrete kind;
        /// otherwise reject a non-concrete material.
        /// </summary>
        protected bool RejectCurveMemberMaterialSystemKind(IIsmMaterial material, IsmCurveMemberSystemKind? systemKind)
        {
            if (material == null)
            {
                // Curve members accept two more kinds than surface members: Encased and
                // PostTensioned.
                IsmCurveMemberSystemKind kind = systemKind ?? IsmCurveMemberSystemKind.Undefined;
                bool isConcreteSlab = (IsmCurveMemberSystemKind.Concrete == kind ||
                    IsmCurveMemberSystemKind.Caisson == kind || IsmCurveMemberSystemKind.Encased == kind ||
                    IsmCurveMemberSystemKind.PostTensioned == kind);
                return !isConcreteSlab;
            }
            return RejectNonConcreteMaterial(material);
        }

        protected bool RejectSurfaceMember(IIsmObject ismObject)
        {
            IIsmSurfaceMember wslb = ismObject as IIsmSurfaceMember;
            if (wslb == null)
                return false;

            if (RejectNotInSubStructure(wslb))
                return true;

            if (RejectSurfaceMemberMaterialSystemKind(wslb.Material, wslb.SystemKind))
                return true;

            // RSS will not import non-planar Surface Members.  PTR#760300
            if (RejectSurfaceMemberRegion(wslb) || !wslb.IsBaseSurfacePlanar())
                return true;

            if (IsmUtil.IsSlabOrFooting(wslb))
            {
                if (RejectSlab(wslb))
                    return true;
            }
            else if (IsmUtil.IsWall(wslb))
            {
                if (RejectWall(wslb))
                    return true;
            }
            else
                return true;
            return false;
        }

        protected bool RejectSlab(IIsmSurfaceMember slab)
        {
            // No orientation check; assume that law of gravity rules.
            if (!IsmUtil.IsHorizontal(slab.Location))
                return true;
            // CONCEPT does not have a model token to support multiple surface/boundaries.
            return false;
        }

        protected bool RejectWall(IIsmSurfaceMember wall)
        {
            // Support removal rejects every wall. A horizontal wall is rejected in any mode.
            if (m_filterSupportMembers == FilterSupportMembers.RemoveSupportMembers || IsmUtil.IsHorizontal(wall.Location))
                return true;
            // BendingBehavior is cleared on each wall that is kept. It is listed as a keeper
            // property, but this clear runs first.
            wall.ClearProperty("BendingBehavior");
            return false;
        }

        protected bool RejectSurfaceMemberModifier(IIsmObject ismObject)
        {
            IIsmSurfaceMemberModifier surfMbrMod = ismObject as IIsmSurfaceMemberModifier;
            if (surfMbrMod == null)
                return false;

            if (RejectNotInSubStructure(surfMbrMod))
                return true;

            // A modifier with no parent surface member is rejected. This also guards the parent
            // dereferences below.
            if (surfMbrMod.SurfaceMember == null)
                return true;

            // Support PostTensioning modifier pre-user-defined token values
            IIsmMaterial material = surfMbrMod.Material ?? surfMbrMod.SurfaceMember.Material;
            if (RejectSurfaceMemberMaterialSystemKind(material, surfMbrMod.SurfaceMember.SystemKind))
                return true;

            // The modifier survives only if its parent is not a PipeRack, the parent itself passes
            // RejectSurfaceMember, and the modifier's own region is planar with a boundary.
            if (surfMbrMod.SurfaceMember != null &&
                surfMbrMod.SurfaceMember.Use != IsmSurfaceMemberUse.PipeRack &&
                !RejectSurfaceMember(surfMbrMod.SurfaceMember) &&
                !RejectSurfaceMemberRegion(surfMbrMod))
            {
                return false;
            }
            return true;
        }

        protected bool RejectSurfaceMemberOpening(IIsmObject ismObject)
        {
            IIsmSurfaceMemberOpening surfMbrOpening = ismObject as IIsmSurfaceMemberOpening;
            if (surfMbrOpening == null)
                return false;

            if (RejectNotInSubStructure(surfMbrOpening))
                return true;

            // An opening with no parent, a PipeRack parent, a rejected parent, or no planar
            // boundary is rejected.
            if (surfMbrOpening.SurfaceMember != null &&
                surfMbrOpening.SurfaceMember.Use != IsmSurfaceMemberUse.PipeRack &&
                !RejectSurfaceMember(surfMbrOpening.SurfaceMember) &&
                !RejectSurfaceMemberBoundary(surfMbrOpening.GetPlanarBoundary()))
            {
                return false;
            }
            return true;
        }

        protected bool RejectSurfaceMemberRegion(IIsmSurfaceMemberRegion smRegion)
        {
            // Boundary may be defined as one or multiple loops.
            if (!smRegion.IsPlanar || RejectSurfaceMemberBoundary(smRegion.GetPlanarBoundary()))
                return true;
            return false;
        }

        /// <summary>
        /// Only a null boundary is rejected. Both closed loops and open line segments pass.
        /// </summary>
        protected bool RejectSurfaceMemberBoundary(IIsmCurve3D boundary)
        {
            // Closed region or an open line segment representing a wall's horizontal length
            // projected onto the wall's base plane.
            return boundary == null;
        }

        protected bool RejectCurveMember(IIsmObject ismObject)
        {
            IIsmCurveMember curveMbr = ismObject as IIsmCurveMember;
            if (curveMbr == null)
                return false;

            if (RejectNotInSubStructure(curveMbr))
                return true;

            // Support pre-user-defined material token values
            if (RejectCurveMemberMaterialSystemKind(curveMbr.Material, curveMbr.SystemKind))
                return true;

            // Location and Orientation are dereferenced by the location and beam orientation
            // checks, so a null in either rejects the member first.
            if (curveMbr.Location == null || curveMbr.Orientation == null)
                return true;

            // Only Beam and Column uses are kept. Any other use, including null, is rejected.
            switch (curveMbr.Use)
            {
                case IsmCurveMemberUse.Beam:
                    return RejectBeam(curveMbr);
                case IsmCurveMemberUse.Column:
                    return RejectColumn(curveMbr);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only straight members pass: a Line or Polyline with exactly two control points. Beams
        /// must also be horizontal. Arcs and other curve types are always rejected.
        /// </summary>
        protected bool RejectCurveMemberLocation(IIsmCurveMember member, bool requireHorizontal)
        {
            IIsmCurve3D curve3D = member.Location;
            if (IsmCurve3DType.Line == curve3D.CurveType || IsmCurve3DType.Polyline == curve3D.CurveType)
            {
                if (curve3D.ControlPointCount != 2)
                    return true;
                if (requireHorizontal && !IsmUtil.IsHorizontal(curve3D))
                    return true;
                return false;
            }
            return true;
        }

        protected bool RejectCurveMemberOrientation(IIsmCurveMember member)
        {
            return false;
        }

        protected bool RejectGenericCurveMember(IIsmCurveMember curveMbr)
        {
            if (RejectCurveMemberOrientation(curveMbr))
                return true;
            // An undefined placement point or a missing section rejects the member.
            if (IsmSectionPlacementPoint.Undefined == curveMbr.PlacementPoint)
                return true;
            if (curveMbr.Section == null)
                return true;
            return false;
        }

        protected bool RejectBeam(IIsmCurveMember beamCurveMbr)
        {
            if (RejectGenericCurveMember(beamCurveMbr) || RejectCurveMemberLocation(beamCurveMbr, true))
                return true;

            // Null-out fixities.
            RemoveCurveMemberFixities(beamCurveMbr, true, true);
            IIsmPoint3D curveNormal = beamCurveMbr.Orientation.UnitVector();
            // The beam is rejected when its unit orientation's Z falls below cos(0.01) ≈ 0.99995,
            // meaning it points more than about 0.01 rad away from straight up. A downward or
            // sideways orientation always fails. This runs after the fixities above have been
            // cleared, so a beam rejected here still has its fixities cleared.
            if (curveNormal.Z < cOrientDotProductTolerance)
                return true;
            return false;
        }

        protected bool RejectColumn(IIsmCurveMember columnCurveMbr)
        {
            // Under RemoveSupportMembers, every column is rejected here. The column pass in
            // PostFilterModel then only sees columns kept under KeepSupportMembers.
            if (m_filterSupportMembers == FilterSupportMembers.RemoveSupportMembers ||
                RejectGenericCurveMember(columnCurveMbr) || RejectCurveMemberLocation(columnCurveMbr, false))
                return true;
            return false;
        }

        /// <summary>
        /// Each end's six rotation and translation fixities are cleared together. An end whose flag
        /// is false is left as it is.
        /// </summary>
        protected void RemoveCurveMemberFixities(IIsmCurveMember curveMember, bool removeEnd1Fixities, bool removeEnd2Fixities)
        {
            if (removeEnd1Fixities)
            {
                curveMember.ClearProperty("RAxisRotationFixity1");
                curveMember.ClearProperty("SAxisRotationFixity1");
                curveMember.ClearProperty("TAxisRotationFixity1");
                curveMember.ClearProperty("RAxisTranslationFixity1");
                curveMember.ClearProperty("SAxisTranslationFixity1");
                curveMember.ClearProperty("TAxisTranslationFixity1");
            }
            if (removeEnd2Fixities)
            {
                curveMember.ClearProperty("RAxisRotationFixity2");
                curveMember.ClearProperty("SAxisRotationFixity2");
                curveMember.ClearProperty("TAxisRotationFixity2");
                curveMember.ClearProperty("RAxisTranslationFixity2");
                curveMember.ClearProperty("SAxisTranslationFixity2");
                curveMember.ClearProperty("TAxisTranslationFixity2");
            }
        }

        protected bool RejectNode(IIsmObject ismObject)
        {
           IIsmNode node = ismObject as IIsmNode;
            if (node == null)
                return false;
            // Under RemoveSupportMembers, every node is rejected during the base pass.
            if (m_filterSupportMembers == FilterSupportMembers.RemoveSupportMembers)
                return true;
            return !IsmUtil.KeepNode(node);
        }

        protected bool RejectLoadCase(IIsmObject ismObject)
        {
            IIsmLoadCase loadCase = ismObject as IIsmLoadCase;
            if (loadCase == null)
                return false;
            if (RejectNotInSubStructure(loadCase))
                return true;
            // A null LoadCause counts as Undefined and is rejected, as Balance is.
            IsmLoadCause loadCause = loadCase.LoadCause ?? IsmLoadCause.Undefined;
            if (IsmLoadCause.Undefined == loadCause || IsmLoadCause.Balance == loadCause)
                return true;
             // RSS only supports IsmAnalysisKind.Factored and the filter command defaults to IsmAnalysisKind.Factored.
            IsmAnalysisKind analysis = loadCase.AnalysisKind ?? IsmAnalysisKind.Factored;
            if (IsmAnalysisKind.Factored != analysis)
                return true;
            return false;
        }

        protected bool RejectForceMemberLoad(IIsmObject ismObject)
        {
            IIsmForceMemberLoad memberLoad = ismObject as IIsmForceMemberLoad;
            if (memberLoad == null)
                return false;

            if (RejectNotInSubStructure(memberLoad))
                return true;

            // A load is rejected when it has no member, has no load case, or fails the geometry
            // test for its kind. The three kind tests each return false for load types they do not
            // handle.
            if (memberLoad.Member == null || memberLoad.LoadCase == null || RejectPointLoad(memberLoad) ||
                RejectCurveLoad(memberLoad) || RejectSurfaceLoad(memberLoad))
                return true;

            // After geometry checks, a load is kept only on a member that is a slab or footing and
            // not a beam. Loads on walls and columns are rejected here.
            if (!IsmUtil.IsSlabOrFooting(memberLoad.Member) || IsmUtil.IsBeam(memberLoad.Member))
                return true;
            return false;
        }

        protected bool RejectPointLoad(IIsmForceMemberLoad load)
        {
            // Assume supported by correct API implementation:
            // IIsmForceMemberLoad.Member == Wall or Slab/Mat
            // IIsmForceMemberLoad.Location == Point projection of IIsmPointForceMemberLoad.Location on Member Base Plane.
            // IIsmForceMemberLoad.Orientation == IIsmPointForceMemberLoad.Location.Orientation.
            // ASDRM 7.3.51 is the Concept behavioral spec.
            // Keep load if member is Wall or Slab/Mat
            IIsmPointForceMemberLoad pointLoad = load as IIsmPointForceMemberLoad;
            if (pointLoad == null)
                return false;
            // Load description must supports TRANS-ACTION vector from ISM.
            if (pointLoad.Location == null)
                return true;
            return false;
        }

        protected bool RejectCurveLoad(IIsmForceMemberLoad load)
        {
            
            IIsmCurveForceMemberLoad curveLoad = load as IIsmCurveForceMemberLoad;
            if (curveLoad == null)
                return false;
            if (curveLoad.Location == null)
                return true;

            // A curve load is accepted on a line segment, or on a polyline with at most two
            // points. Any other location type, or a polyline with more points, is rejected.
            IIsmLineSegment3D l3d = curveLoad.Location as IIsmLineSegment3D;
            if (l3d == null)
            {
                IIsmPolyline3D p3d = curveLoad.Location as IIsmPolyline3D;
                // IIsmPolyLine[Force]MemberLoad was introduced at ISM 3.0 for CONCEPT to Rebar
                // strength design support (PTR#793874).

                // Verify that Polyline object describes a line segment.
                if (p3d == null || p3d.PointCount > 2)
                    return true;
            }

            // curveLoad.Location must be a point on ISM owner's baseplane to support CONCEPT.
            // ASDRM 7.3.51 is the Concept behavioral spec.
            // Keep load if member is Wall or Slab/Mat
            return false;
        }

        protected bool RejectSurfaceLoad(IIsmForceMemberLoad load)
        {
            IIsmSurfaceForceMemberLoad surfLoad = load as IIsmSurfaceForceMemberLoad;
            if (surfLoad == null)
                return false;
            if (surfLoad.Location == null)
                return true;
            // Only polyline locations are accepted for surface loads.
            IIsmPolyline3D r3d = surfLoad.Location as IIsmPolyline3D;
            if (r3d == null)
                return true;
            // Keep load if member is Wall or Slab/Mat
            return false;
        }

        protected bool RejectRebar(IIsmObject ismObject)
        {
            IIsmRebar rebar = ismObject as IIsmRebar;
            if (rebar == null)
                return false;

            if (RejectNotInSubStructure(rebar))
                return true;

            if (RejectSurfaceRebar(rebar) || RejectParallelRebar(rebar) ||
                RejectPerpendicularRebar(rebar))
                return true;

            return false;
        }

        protected bool RejectSurfaceRebar(IIsmRebar rebar)
        {
            IIsmSurfaceRebar surfRebar = rebar as IIsmSurfaceRebar;
            if (surfRebar == null)
                return false;

            // Rebar Mesh and Support rebar: slabs and walls
            if (surfRebar.BarDirection == null || surfRebar.BarSpacing == null)
                return true;
                       
            if (RejectConcentratedSurfaceRebar(surfRebar) ||
                RejectAreaSurfaceRebar(surfRebar))
                return true;

            return false;
        }

        protected bool RejectParallelRebar(IIsmRebar rebar)
        {
            IIsmParallelRebar parallelRebar = rebar as IIsmParallelRebar;
            if (parallelRebar == null)
                return false;
            // RSS Requirement: Confinement Bars, Corner Dowels & Wall Starters

            if (parallelRebar.LayoutPath == null ||
                !IsmUtil.IsHorizontal(parallelRebar.LayoutPath) || !IsmUtil.IsVertical(parallelRebar.TAxis))
                return true;
            if (RejectLayerParallelRebar(parallelRebar))
                return true;
            return false;
        }

        protected bool RejectPerpendicularRebar(IIsmRebar rebar)
        {
            IIsmPerpendicularRebar ppRebar = rebar as IIsmPerpendicularRebar;
            if (ppRebar == null)
                return false;

            if (RejectPerpendicularRebarLayoutPath(ppRebar))
                return true;

            if (RejectPerpendicularRebarRST(ppRebar))
                return true;

            if (RejectOpenUTieRebar(ppRebar) || RejectRectangleTieRebar(ppRebar) ||
                RejectStraightPerpendicularRebar(ppRebar))
                return true;
            return false;
        }

        protected bool RejectConcentratedSurfaceRebar(IIsmRebar rebar)
        {
            IIsmConcentratedSurfaceRebar concSurfRebar = rebar as IIsmConcentratedSurfaceRebar;
            if (concSurfRebar == null)
                return false;
            if (concSurfRebar.BarCount == null || concSurfRebar.BarLength == null || 
                concSurfRebar.LayoutDirection == null || concSurfRebar.LayoutPoint == null)
                return true;
            // Concentrated rebar must have hook axes, with its bar and layout directions both
            // horizontal.
            if (concSurfRebar.HookLocalAxes == null || !IsmUtil.IsHorizontal(concSurfRebar.BarDirection) ||
                !IsmUtil.IsHorizontal(concSurfRebar.LayoutDirection))
                return true;

            return false;
        }

        protected bool RejectAreaSurfaceRebar(IIsmRebar rebar)
        {
            IIsmAreaSurfaceRebar areaRebar = rebar as IIsmAreaSurfaceRebar;
            if (areaRebar == null)
                return false;
            // For Rebar Mesh Curve check
            if (areaRebar.LayoutBoundary == null)
                return true;
            // Area rebar must have hook axes, a horizontal bar direction and a horizontal layout
            // boundary.
            if (areaRebar.HookLocalAxes == null || !IsmUtil.IsHorizontal(areaRebar.BarDirection) ||
                !IsmUtil.IsHorizontal(areaRebar.LayoutBoundary))
                return true;

            return false;
        }

        protected bool RejectLayerParallelRebar(IIsmRebar rebar)
        {
            IIsmLayerParallelRebar layerParallelRebar = rebar as IIsmLayerParallelRebar;
            if (layerParallelRebar == null)
                return false;
            return false;
        }

        protected bool RejectOpenUTieRebar(IIsmRebar rebar)
        {
            IIsmOpenUTieRebar ppRebar = rebar as IIsmOpenUTieRebar;
            if (ppRebar == null)
                return false;
            else return false;
        }

        protected bool RejectRectangleTieRebar(IIsmRebar rebar)
        {
            IIsmRectangleTieRebar ppRebar = rebar as IIsmRectangleTieRebar;
            if (ppRebar == null)
                return false;
            else
                return false;
        }

        protected bool RejectStraightPerpendicularRebar(IIsmRebar rebar)
        {
            IIsmStraightPerpendicularRebar ppRebar = rebar as IIsmStraightPerpendicularRebar;
            if (ppRebar == null)
                return false;
            else
                return false;
        }

        /// <summary>
        /// The layout path must be an IIsmLineSegment3D and horizontal. This check runs before
        /// RejectPerpendicularRebarRST, which dereferences LayoutPath.StartDirection.
        /// </summary>
        protected bool RejectPerpendicularRebarLayoutPath(IIsmPerpendicularRebar rebar)
        {
            // Assume that StartDirection and EndDirection are both vertical for now.
            IIsmLineSegment3D lineSeg = rebar.LayoutPath as IIsmLineSegment3D;
            if (lineSeg == null)
                return true;
            return !IsmUtil.IsHorizontal(rebar.LayoutPath);
        }

        /// <summary>
        /// The start direction of the layout path must be horizontal and the T axis vertical.
        /// </summary>
        protected bool RejectPerpendicularRebarRST(IIsmPerpendicularRebar rebar)
        {
            return !IsmUtil.IsHorizontal(rebar.LayoutPath.StartDirection) ||
                !IsmUtil.IsVertical(rebar.TAxis);
        }
    }
}
