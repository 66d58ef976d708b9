using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Bentley.Structural.Ism.Api_4_0
{
    ///<summary>
    /// Property name definitions to make APIs more readable an less error prone
    /// </summary>
    public static class IsmPropName
    {
        ///<summary> IsmMember, IsmModifier, IsmRestraintSet, IsmSpring </summary> 
        public const string AnalysisKind = "AnalysisKind";
        ///<summary> IsmArc, IsmEmbed, IsmLocation </summary> 
        public const string Angle = "Angle";
        ///<summary> IsmOpening </summary> 
        public const string Area = "Area";
        ///<summary> IsmObject </summary> 
        public const string AssignedToSubStructures = "AssignedToSubStructures";
        ///<summary> IsmMemberAnalysis, IsmModifierAnalysis, IsmRestraintSetAnalysis, IsmSpring </summary> 
        public const string AxialBehavior = "AxialBehavior";
        ///<summary> IsmReinforcingBar </summary> 
        public const string BarCount = "BarCount";
        ///<summary> IsmReinforcingBar </summary> 
        public const string BarDirection = "BarDirection";
        ///<summary> IsmReinforcingBar </summary> 
        public const string BarLength = "BarLength";
        ///<summary> IsmReinforcingBarBundle, IsmReinforcingBarCage </summary> 
        public const string BarPositions = "BarPositions";
        ///<summary> IsmAreaMemberReinforcing, IsmReinforcingBarGrid, Swireability </summary> 
        public const string Bars = "Bars";
        ///<summary> IsmReinforcingBar </summary> 
        public const string BarShape = "BarShape";
        ///<summary> IsmReinforcingBar </summary> 
        public const string BarSpacing = "BarSpacing";
        ///<summary> IsmReinforcingBarBundle </summary> 
        public const string BarsPerLayer = "BarsPerLayer";
        ///<summary> IsmMemberLayout </summary> 
        public const string Bearing = "Bearing";
        ///<summary> IsmMemberAnalysis, IsmModifierAnalysis, IsmPhysical </summary> 
        public const string BendingBehavior = "BendingBehavior";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string BottomBarCount = "BottomBarCount";
        ///<summary> IsmSteelParametricWeb </summary> 
        public const string BottomHorizontalWidth = "BottomHorizontalWidth";
        ///<summary> IsmArea, IsmUserDefinedShape </summary> 
        public const string Boundaries = "Boundaries";
        ///<summary> IsmMember </summary> 
        public const string BuiltUpSection = "BuiltUpSection";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string Cage = "Cage";
        ///<summary> IsmMemberAnalysis </summary> 
        public const string Camber = "Camber";
        ///<summary> IsmPhysical </summary> 
        public const string Coating = "Coating";
        ///<summary> IsmAreaMember, IsmAreaMemberReinforcing </summary> 
        public const string Components = "Components";
        ///<summary> IsmConcreteMaterialProperties, Grades </summary> 
        public const string CompressiveStrength = "CompressiveStrength";
        ///<summary> IsmConcreteMaterialProperties </summary> 
        public const string CompressiveStrengthTest = "CompressiveStrengthTest";
        ///<summary> IsmMemberReinforcing, IsmObjectModifier </summary> 
        public const string Concrete = "Concrete";
        ///<summary> IsmMemberAnalysis </summary> 
        public const string ConsiderMemberOpenings = "ConsiderMemberOpenings";
        ///<summary> IsmAngle, IsmCellGeometry, IsmGrid, IsmGridLine, IsmLevel, IsmLocation, IsmOpening, IsmPoint, IsmReferencePlane, IsmSurfaceBoundary </summary> 
        public const string Coordinate = "Coordinate";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string CornerBarCount = "CornerBarCount";
        ///<summary> IsmReinforcementDetailingProperties </summary> 
        public const string CustomBendRadii = "CustomBendRadii";
        ///<summary> IsmReinforcingBar </summary> 
        public const string CustomEndHookExtension = "CustomEndHookExtension";
        ///<summary> IsmReinforcingBar </summary> 
        public const string CustomEndHookRadius = "CustomEndHookRadius";
        ///<summary> IsmReinforcingBar </summary> 
        public const string CustomStartHookExtension = "CustomStartHookExtension";
        ///<summary> IsmReinforcingBar </summary> 
        public const string CustomStartHookRadius = "CustomStartHookRadius";
        ///<summary> IsmReinforcingBar </summary> 
        public const string DetailingCode = "DetailingCode";
        ///<summary> IsmSteelParametricWeb </summary> 
        public const string DiagonalWidth = "DiagonalWidth";
        ///<summary> IsmDimension </summary> 
        public const string Depth = "Depth";
        ///<summary> IsmEmbed, IsmStud </summary> 
        public const string Diameter = "Diameter";
        ///<summary> IsmMemberAnalysis, IsmModifierAnalysis, IsmMemberReinforcing, IsmModifierReinforcing </summary> 
        public const string ElasticModulus = "ElasticModulus";
        ///<summary> IsmModifierAnalysis </summary> 
        public const string ElasticModulusCalc = "ElasticModulusCalc";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string EndAndSideCover = "EndAndSideCover";
        ///<summary> IsmMember </summary> 
        public const string EndBubble = "EndBubble";
        ///<summary> IsmReinforcingBar </summary> 
        public const string EndHook = "EndHook";
        ///<summary> IsmMemberLayout </summary> 
        public const string EndHookDirection = "EndHookDirection";
        ///<summary> IsmReinforcingBar </summary> 
        public const string EndHookDirections = "EndHookDirections";
        ///<summary> IsmMember </summary> 
        public const string EndSection = "EndSection";
        ///<summary> IsmObjectModifier </summary> 
        public const string Features = "Features";
        ///<summary> IsmConcreteMaterialProperties, Grades </summary> 
        public const string FirstLoadCompressiveStrength = "FirstLoadCompressiveStrength";
        ///<summary> IsmMemberLayout </summary> 
        public const string FirstLoadSpecifiedElasticModulus = "FirstLoadSpecifiedElasticModulus";
        ///<summary> IsmMemberLayout </summary> 
        public const string FirstLoadSpecifiedTensileStrength = "FirstLoadSpecifiedTensileStrength";
        ///<summary> IsmSteelParametricFlange </summary> 
        public const string FlangeThickness = "FlangeThickness";
        ///<summary> IsmSteelParametricFlange </summary> 
        public const string FlangeWidth = "FlangeWidth";
        ///<summary> IsmLoadBase </summary> 
        public const string Force = "Force";
        ///<summary> IsmLoadBase </summary> 
        public const string Force0 = "Force0";
        ///<summary> IsmLoadBase </summary> 
        public const string Force1 = "Force1";
        ///<summary> IsmLoadBase </summary> 
        public const string Force2 = "Force2";
        ///<summary> IsmPhysical, IsmUserDefinedShapeArea </summary> 
        public const string Geometry = "Geometry";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string Grid = "Grid";
        ///<summary> IsmModel </summary> 
        public const string Grids = "Grids";
        ///<summary> IsmGridLine </summary> 
        public const string GridLineKind = "GridLineKind";
        ///<summary> IsmLevel </summary> 
        public const string GridLines = "GridLines";
        ///<summary> IsmPhysical </summary> 
        public const string IncludesSelfWeightLoads = "IncludesSelfWeightLoads";
        ///<summary> I_objectAllOrSystemProperties </summary> 
        public const string Id = "Id";
        ///<summary> IsmPoint, IsmReferencePlane, IsmSurfaceBoundary, IsmVoid </summary> 
        public const string Index = "Index";
        ///<summary> IsmLoadBase </summary> 
        public const string IsNodalLoad = "IsNodalLoad";
        ///<summary> IsmReinforcingBar </summary> 
        public const string JoistName = "JoistName";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string LayerCount = "LayerCount";
        ///<summary> IsmMemberLayout </summary> 
        public const string LayoutBoundary = "LayoutBoundary";
        ///<summary> IsmQuadReinforcementProperties </summary> 
        public const string LayoutDirection = "LayoutDirection";
        ///<summary> IsmReinforcingBar </summary> 
        public const string LayoutPath = "LayoutPath";
        ///<summary> IsmMemberLayout </summary> 
        public const string LayoutPoint = "LayoutPoint";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string LeftBarCount = "LeftBarCount";
        ///<summary> IsmEmbed, IsmReinforcingBar, IsmSpace, IsmSpring, IsmSteelDeck, IsmStud </summary> 
        public const string Length = "Length";
        ///<summary> IsmSteelParametricLip </summary> 
        public const string LipLength = "LipLength";
        ///<summary> IsmLoadCase (to access Load Set Properties) </summary> 
        public const string LoadCase = "LoadCase";
        ///<summary> IsmLoad </summary> 
        public const string LoadCause = "LoadCause";
        /// <summary>
        /// The table entry for the name LoadKind.
        /// </summary>
        public const string LoadKind = "LoadKind";
        ///<summary> IsmConcreteMaterialProperties, ShearStudProperties </summary> 
        public const string LoadResistance = "LoadResistance";
        ///<summary> IsmLoadCase </summary> 
        public const string Loads = "Loads";
        ///<summary> IsmLocation </summary> 
        public const string Location = "Location";
        ///<summary> IsmSurface </summary> 
        public const string Manufacturer = "Manufacturer";
        ///<summary> IsmSteelMaterialProperties, IsmConcreteMaterialProperties </summary> 
        public const string Material = "Material";
        ///<summary> IsmArc </summary> 
        public const string MaximumAngle = "MaximumAngle";
        ///<summary> IsmLine </summary> 
        public const string MaximumExtent = "MaximumExtent";
        ///<summary> IsmArc, IsmUserDefinedShape </summary> 
        public const string MaximumRadius = "MaximumRadius";
        ///<summary> IsmMemberLayout </summary> 
        public const string Member = "Member";
        ///<summary> IsmModifier </summary> 
        public const string Members = "Members";
        ///<summary> IsmModifier </summary> 
        public const string MembersOn = "MembersOn";
        ///<summary> IsmArc </summary> 
        public const string MinimumAngle = "MinimumAngle";
        ///<summary> IsmLine </summary> 
        public const string MinimumExtent = "MinimumExtent";
        ///<summary> IsmArc, IsmUserDefinedShape </summary> 
        public const string MinimumRadius = "MinimumRadius";
        ///<summary> IsmMemberLayout </summary> 
        public const string MirrorShapeAboutYAxis = "MirrorShapeAboutYAxis";
        ///<summary> IsmGridLine </summary> 
        public const string ModificationPriority = "ModificationPriority";
        ///<summary> IsmObject </summary> 
        public const string Modifiers = "Modifiers";
        ///<summary> IsmLoadBase </summary> 
        public const string Moment = "Moment";
        ///<summary> IsmLoadBase </summary> 
        public const string Moment0 = "Moment0";
        ///<summary> IsmLoadBase </summary> 
        public const string Moment1 = "Moment1";
        ///<summary> IsmLoadBase </summary> 
        public const string Moment2 = "Moment2";
        ///<summary> IsmObject </summary> 
        public const string Name = "Name";
        ///<summary> IsmMemberLayout </summary> 
        public const string Nodes = "Nodes";
        ///<summary> IsmLoadSelection </summary> 
        public const string Objects = "Objects";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string Offset = "Offset";
        ///<summary> IsmArea, IsmElevationView, IsmFolder, IsmModel, IsmModifier, IsmMostProperties, IsmSpace, IsmStructure </summary> 
        public const string Openings = "Openings";
        ///<summary> IsmConnection </summary> 
        public const string Organization = "Organization";
        ///<summary> IsmLoadBase, IsmPointBase </summary> 
        public const string Orientation = "Orientation";
        ///<summary> IsmWall </summary> 
        public const string Origin = "Origin";
        ///<summary> IsmSteelDeck </summary> 
        public const string OverlapWidth = "OverlapWidth";
        ///<summary> IsmUserDefinedShape </summary> 
        public const string ParametricShapeKind = "ParametricShapeKind";
        ///<summary> IsmMember, IsmVoid </summary> 
        public const string PlacementPoint = "PlacementPoint";
        ///<summary> IsmMember </summary> 
        public const string PlacementSurface = "PlacementSurface";
        ///<summary> IsmLoadSelection </summary> 
        public const string PointLoad = "PointLoad";
        ///<summary> IsmMemberAnalysis, IsmSolidPhysical, IsmVoidAnalysis </summary> 
        public const string PoissonsRatio = "PoissonsRatio";
        /// <summary>
        /// The table entry for the name Priority.
        /// </summary>
        public const string Priority = "Priority";
        ///<summary> IsmSteelMemberPhysical </summary> 
        public const string Profile = "Profile";
        ///<summary> IsmMemberAnalysis, IsmModifierAnalysis, IsmRestraintSetAnalysis, IsmSpring, IsmSurface </summary> 
        public const string ProfileName = "ProfileName";
        ///<summary> IsmObject </summary> 
        public const string ProxyType = "ProxyType";
        ///<summary> IsmArc </summary> 
        public const string Radius = "Radius";
        ///<summary> IsmLoadSelection </summary> 
        public const string RAxis = "RAxis";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string RAxisOrientation = "RAxisOrientation";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string RAxisRotationFixity1 = "RAxisRotationFixity1";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string RAxisRotationFixity2 = "RAxisRotationFixity2";
        ///<summary> IsmRestraintSetAnalysis, IsmSpring </summary> 
        public const string RAxisRotationStiffness = "RAxisRotationStiffness";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string RAxisTranslationDirection = "RAxisTranslationDirection";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string RAxisTranslationFixity1 = "RAxisTranslationFixity1";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string RAxisTranslationFixity2 = "RAxisTranslationFixity2";
        ///<summary> IsmRestraintSetAnalysis, IsmSpring </summary> 
        public const string RAxisTranslationStiffness = "RAxisTranslationStiffness";
        ///<summary> Iis.IphysicalAnalysisResults </summary> 
        public const string ReactionForceAtEnd = "ReactionForceAtEnd";
        ///<summary> IphysicalAnalysisResults </summary> 
        public const string ReactionForceAtStart = "ReactionForceAtStart";
        ///<summary> IAnalysisLoadCaseResults </summary> 
        public const string ReactionLimitState = "ReactionLimitState";
        ///<summary> IphysicalAnalysisResults </summary> 
        public const string ReactionMomentAtEnd = "ReactionMomentAtEnd";
        ///<summary> IphysicalAnalysisResults </summary> 
        public const string ReactionMomentAtStart = "ReactionMomentAtStart";
        ///<summary> IphysicalAnalysisResults </summary> 
        public const string Reactions = "Reactions";
        ///<summary> IsmMemberReinforcing, IsmModifierReinforcing </summary> 
        public const string Rebars = "Rebars";
        ///<summary> IsmPhysical </summary> 
        public const string ReferenceElevation = "ReferenceElevation";
        ///<summary> IsmLoadSelection </summary> 
        public const string ReferencePoint0 = "ReferencePoint0";
        ///<summary> IsmLoadSelection </summary> 
        public const string ReferencePoint1 = "ReferencePoint1";
        ///<summary> IsmLoadSelection </summary> 
        public const string ReferencePoint2 = "ReferencePoint2";
        ///<summary> IsmModifierAnalysis </summary> 
        public const string RepresentedMembers = "RepresentedMembers";
        ///<summary> IsmModifierAnalysis </summary> 
        public const string RepresentedBySupports = "RepresentedBySupports";
        ///<summary> IsmObject </summary> 
        public const string Revision = "Revision";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string RightBarCount = "RightBarCount";
        ///<summary> IsmMemberLayout </summary> 
        public const string Rotation = "Rotation";
        ///<summary> IsmSpring </summary> 
        public const string SAxis = "SAxis";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string SAxisRotationFixity1 = "SAxisRotationFixity1";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string SAxisRotationFixity2 = "SAxisRotationFixity2";
        ///<summary> IsmRestraintSetAnalysis, IsmSpring </summary> 
        public const string SAxisRotationStiffness = "SAxisRotationStiffness";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string SAxisTranslationDirection = "SAxisTranslationDirection";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string SAxisTranslationFixity1 = "SAxisTranslationFixity1";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string SAxisTranslationFixity2 = "SAxisTranslationFixity2";
        ///<summary> IsmRestraintSetAnalysis, IsmSpring </summary> 
        public const string SAxisTranslationStiffness = "SAxisTranslationStiffness";
        ///<summary> IsmPlanarReinforcementProperties </summary> 
        public const string Segments = "Segments";
        ///<summary> IsmMember </summary> 
        public const string Section = "Section";
        ///<summary> IsmMemberAnalysis, IsmMemberLayout, IsmMemberPhysical, IsmModifierAnalysis, IsmPhysical </summary> 
        public const string SectionName = "SectionName";
        ///<summary> IsmUserDefinedShape </summary> 
        public const string Shape = "Shape";
        ///<summary> IsmConcreteMaterialProperties </summary> 
        public const string ShearStudZones = "ShearStudZones";
        ///<summary> I_objectAllOrSystemProperties </summary> 
        public const string ShortId = "ShortId";
        ///<summary> IsmModel </summary> 
        public const string Spaces = "Spaces";
        ///<summary> IsmSteelDeck </summary> 
        public const string Spacing = "Spacing";
        ///<summary> IisPhysical </summary> 
        public const string Span = "Span";
        ///<summary> IsmSteelMaterialProperties </summary> 
        public const string SpecifiedElasticModulus = "SpecifiedElasticModulus";
        ///<summary> IsmSteelMaterialProperties </summary> 
        public const string SpecifiedTensileStrength = "SpecifiedTensileStrength";
        ///<summary> IsmReinforcingBar </summary> 
        public const string StaggerLength = "StaggerLength";
        ///<summary> IsmAnalysisProperties </summary> 
        public const string StandardsOrganization = "StandardsOrganization";
        ///<summary> IsmMember </summary> 
        public const string StartBubble = "StartBubble";
        ///<summary> IsmReinforcingBar </summary> 
        public const string StartHook = "StartHook";
        ///<summary> IsmMemberLayout </summary> 
        public const string StartHookDirection = "StartHookDirection";
        ///<summary> IsmReinforcingBar </summary> 
        public const string StartHookDirections = "StartHookDirections";
        ///<summary> IsmMember </summary> 
        public const string StartSection = "StartSection";
        ///<summary> IsmMemberPhysical </summary> 
        public const string SteelConnectionTagAtEnd = "SteelConnectionTagAtEnd";
        ///<summary> IsmMemberPhysical </summary> 
        public const string SteelConnectionTagAtStart = "SteelConnectionTagAtStart";
        ///<summary> IsmCompositeDeck </summary> 
        public const string SteelDeck = "SteelDeck";
        ///<summary> IsmArea, IsmWall </summary> 
        public const string Story = "Story";
        ///<summary> IsmStudZone </summary> 
        public const string StudCount = "StudCount";
        ///<summary> IsmStudZone </summary> 
        public const string StudDiameter = "StudDiameter";
        ///<summary> IsmStudZone </summary> 
        public const string StudLength = "StudLength";
        ///<summary> IsmStudZone </summary> 
        public const string StudTensileStrength = "StudTensileStrength";
        ///<summary> IsmArea, IsmModifier, IsmOpening, IsmSpace, IsmVoid, IsmWall, IsmWallSurface </summary> 
        public const string Surface = "Surface";
        ///<summary> IsmOpening </summary> 
        public const string SurfaceMember = "SurfaceMember";
        ///<summary> IsmArea </summary> 
        public const string SystemKind = "SystemKind";
        ///<summary> IsmLoadSelection </summary> 
        public const string TAxis = "TAxis";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string TAxisRotationFixity1 = "TAxisRotationFixity1";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string TAxisRotationFixity2 = "TAxisRotationFixity2";
        ///<summary> IsmRestraintSetAnalysis, IsmSpring </summary> 
        public const string TAxisRotationStiffness = "TAxisRotationStiffness";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string TAxisTranslationDirection = "TAxisTranslationDirection";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string TAxisTranslationFixity1 = "TAxisTranslationFixity1";
        ///<summary> IsmRestraintSetAnalysis </summary> 
        public const string TAxisTranslationFixity2 = "TAxisTranslationFixity2";
        ///<summary> IsmRestraintSetAnalysis, IsmSpring </summary> 
        public const string TAxisTranslationStiffness = "TAxisTranslationStiffness";
        ///<summary> IsmSteelMaterialProperties, IsmConcreteMaterialProperties </summary> 
        public const string TensileStrength = "TensileStrength";
        ///<summary> IsmModifierAnalysis </summary> 
        public const string TensileStrengthCalc = "TensileStrengthCalc";
        ///<summary> IsmPhysical </summary> 
        public const string ThermalExpansionCoefficient = "ThermalExpansionCoefficient";
        ///<summary> IsmLine, IsmSteelParametricFlange, IsmSteelParametricWeb </summary> 
        public const string Thickness = "Thickness";
        ///<summary> IsmReinforcingBarGrid </summary> 
        public const string TopBarCount = "TopBarCount";
        ///<summary> IsmSteelParametricWeb </summary> 
        public const string TopHorizontalWidth = "TopHorizontalWidth";
        ///<summary> IsmMemberLayout </summary> 
        public const string Transition = "Transition";
        ///<summary> IsmLoadSelection </summary> 
        public const string UnitMass = "UnitMass";
        ///<summary> IsmPhysical </summary> 
        public const string UnitMassForLoads = "UnitMassForLoads";
        ///<summary> simple property from sectionCutText </summary> 
        public const string Use = "Use";
        ///<summary> IsmMemberReinforcing, IsmModifierReinforcing </summary> 
        public const string UsedByBars = "UsedByBars";
        ///<summary> IsmAreaMember, IsmAreaMemberReinforcing </summary> 
        public const string UsedByCompositeDecks = "UsedByCompositeDecks";
        ///<summary> IsmAreaMember, IsmAreaMemberReinforcing </summary> 
        public const string UsedByCurveMembers = "UsedByCurveMembers";
        ///<summary> IsmAreaMember, IsmAreaMemberReinforcing, IsmSteelBuiltUpSection </summary> 
        public const string UsedByBuiltUpSectionComponents = "UsedByBuiltUpSectionComponents";
        ///<summary> IsmAnalysisProperties, IsmArc, IsmArea, IsmCellBorderBackground, IsmCellBorderTop, IsmControl, IsmEmbed, IsmLevel, IsmLine, IsmMember, IsmMemberLayout, IsmModel, IsmModel2D, IsmModifier, IsmCommentModifier, IsmOpening, IsmReferencePlane, IsmRestraintSet, IsmSpace, IsmRange, IsmReinforcingBar, IsmSpring, IsmSurface, IsmSurfaceBoundary, IsmSteelDeck, IsmSteelSection, IsmStructure, IsmStud, IsmText, IsmUserDefinedShape, IsmWall </summary> 
        public const string UsedByFeatures = "UsedByFeatures";
        ///<summary> IsmArea, IsmMemberLayout, IsmOpening, IsmReferencePlane, IsmText, IsmWall </summary> 
        public const string UsedByStories = "UsedByStories";
        ///<summary> IsmMemberLayout </summary> 
        public const string UsedByVaryingSectionSegmentsAtEnd = "UsedByVaryingSectionSegmentsAtEnd";
        ///<summary> IsmMemberLayout </summary> 
        public const string UsedByVaryingSectionSegmentsAtStart = "UsedByVaryingSectionSegmentsAtStart";
        ///<summary> IsmSurface </summary> 
        public const string UsedBySurfaceMembers = "UsedBySurfaceMembers";
        ///<summary> IsmSurface </summary> 
        public const string UsedBySurfaceMemberModifiers = "UsedBySurfaceMemberModifiers";
        ///<summary> IsmSolidPhysical </summary> 
        public const string UseProjectedScale = "UseProjectedScale";
        ///<summary> IsmMemberLayout </summary> 
        public const string VaryingSection = "VaryingSection";
        ///<summary> IsmSteelDeck </summary> 
        public const string WaveLength = "WaveLength";
        ///<summary> IsmSteelParametricWeb </summary> 
        public const string WebThickness = "WebThickness";
        ///<summary> IsmSteelParametricWeb </summary> 
        public const string WebThicknessBottom = "WebThicknessBottom";
        ///<summary> IsmSteelParametricWeb </summary> 
        public const string WebThicknessTop = "WebThicknessTop";
        ///<summary> IsmSteelMemberPhysical </summary> 
        public const string Width = "Width";
        ///<summary> IsmConcreteMaterialProperties, Grades </summary> 
        public const string YieldStress = "YieldStress";
        ///<summary> IsmStudZone </summary> 
        public const string ZoneLength = "ZoneLength";

        /// <summary>
        /// This utility function returns a list of all the public string properties to be
        /// used with GetPropertyInfo() or SetValue().
        /// </summary>
        /// <returns>a string list of the amalgamated property various.</returns>
        public static IList<string> GetAllPropertyNames()
        {
            // Reflects over this class itself, so adding a new public string constant
            // automatically adds it to the returned list.
            Type thisType = typeof(IsmPropName);

            // DeclaredOnly limits the search to fields declared on IsmPropName itself, excluding
            // any inherited fields.
            const BindingFlags flags = BindingFlags.Static |
                                       BindingFlags.Public |
                                       BindingFlags.DeclaredOnly;

            // GetFields does not promise any order, so callers should not rely on the order of the
            // result.
            FieldInfo[] fields = thisType.GetFields(flags);
            // Pre-sized to the number of fields, which is an upper bound on the names added.
            List<string> names = new List<string>(fields.Length);
            Type requiredFieldType = typeof(string);
            foreach (FieldInfo field in fields)
            {
                // IsLiteral admits only const fields. Static readonly or non-string fields are
                // skipped.
                if (field.IsLiteral && field.FieldType.Equals(requiredFieldType))
                {
                    // This adds the field's name, not its value. The two are identical for every
                    // constant in this class, so either serves as a property name.
                    names.Add(field.Name);
                }
            }
            return names;
        }
    }
}
