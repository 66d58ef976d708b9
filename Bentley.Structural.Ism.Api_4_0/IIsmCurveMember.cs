/*
 * Declares a linear structural member placed along a 3D curve with an orientation vector,
 * material, section and placement point. It also exposes end reactions, connection tags per end,
 * and ordered nodes with start, end and interior tests. Two sets of end fixity flags, shear stud
 * zones, and bool-returning operations that reverse, re-place or copy shadow values complete it.
 */
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{
	public interface IIsmCurveMember : IIsmSpanningMember
	{
		IsmCurveMemberUse? Use { get; set; }
		IsmCurveMemberAxialBehavior? AxialBehavior { get; set; }		// The behavior of the axis line - Rotations always from Rigid End Link...
		double? Camber { get; set; }                         // Mainly used for prestensiong / provide upward camber for dead loads
		
		IIsmPoint3D Orientation { get; set; }
		IIsmCurve3D Location { get; set; }

		IsmCurveMemberSystemKind? SystemKind { get; set; }		// Crossectional details that are orientation / camber dependent...

		IIsmCurveMemberMaterial Material { get; set; }
		IIsmSection Section { get; set; }

		IsmSectionPlacementPoint? PlacementPoint { get; set; }
		bool? MirrorShapeAboutYAxis  { get; set; }				// Mirror shape x-coords about Y axis before translating...

		double? ReactionForceAtStart { get; set;}
		double? ReactionForceAtEnd { get; set;}
		double? ReactionMomentAtStart { get; set;}
		double? ReactionMomentAtEnd { get; set;}
        IsmLimitState? ReactionLimitState { get; set;}

		/// <summary>
		/// Each end's tags are replaced as a whole list through the setter.
		/// </summary>
		IList<string> SteelConnectionTagAtStart { get; set;}
		IList<string> SteelConnectionTagAtEnd { get; set;}

		IList<IIsmNode> NodesInOrder { get; }
		IIsmNode FirstNode { get; }
		IIsmNode LastNode { get; }
		/// <summary>
		/// These node tests return bool?, so besides true and false a null result is possible, and
		/// callers must handle all three.
		/// </summary>
		bool? IsStartNode( IIsmNode node, double tolerance);
		bool? IsEndNode( IIsmNode node, double tolerance);
		bool? IsInteriorNode( IIsmNode node, double tolerance);

		/// <summary>
		/// Returns bool like the other adjusting operations on this member.
		/// </summary>
		bool AlignNodes();

		/// <summary>
		/// Suffix 1 and suffix 2 each cover translation and rotation about R, S and T, six flags
		/// per set; null leaves a flag unspecified.
		/// </summary>
		bool? RAxisTranslationFixity1 { get; set; }
		bool? SAxisTranslationFixity1 { get; set; }
		bool? TAxisTranslationFixity1 { get; set; }
		bool? RAxisRotationFixity1 { get; set; }
		bool? SAxisRotationFixity1 { get; set; }
		bool? TAxisRotationFixity1 { get; set; }

		bool? RAxisTranslationFixity2 { get; set; }
		bool? SAxisTranslationFixity2 { get; set; }
		bool? TAxisTranslationFixity2 { get; set; }
		bool? RAxisRotationFixity2 { get; set; }
		bool? SAxisRotationFixity2 { get; set; }
		bool? TAxisRotationFixity2 { get; set; }

    bool SetUseBasedOnLocation();

		#region Shear Stud Zones (Composite Beams)

		IIsmShearStudZone AddShearStudZone();

		IList<IIsmShearStudZone> ShearStudZones { get; }
		IList<IIsmShearStudZone> ShearStudZonesInOrder { get; }

		/// <summary>
		/// Nullable and get-only, so the total can be absent and is not assigned directly.
		/// </summary>
		int? TotalShearStudCount { get; }
  
		/// <summary>
		/// Takes a stud count instead of a tolerance, unlike the other shadow-copy members here.
		/// </summary>
		bool CopyShadowShearStudZones( int studCount );

		#endregion Shear Stud Zones (Composite Beams)

		IIsmCoordinateSystem3D CoordinateSystemAtStart();
        
		bool ReverseLocationAndAdjustAll();
		/// <summary>
		/// Takes the new placement point as a non-nullable value even though the PlacementPoint
		/// property is nullable.
		/// </summary>
		bool SetPlacementPointAndAdjustLocation( IsmSectionPlacementPoint placementPoint );
		bool ForceOrientationPerpendicularToLocation();

		bool CopyShadowMirrorAndAdjustAll();
		bool CopyShadowPlacementPointAndAdjustLocation();
  
    bool CopyCompatibleShadowSystemKind();
    
  /// <summary>
  /// Takes a tolerance, like the CopyShadowId members on grid lines and supports.
  /// </summary>
  bool CopyShadowId( double tolerance);
  }
}
