/*
 * Converts between ISM API values and this program's own codes. Load types become ISM load causes,
 * ISM rebar hook kinds are folded into program hook codes and compared, and a placement surface is
 * turned into an elevation relative to a story. Generic ISM objects are cast to specific
 * interfaces. Every method is static and shares no state, so the methods can be called in any
 * order.
 */
using Bentley.Structural.Ism.Api_4_0;

internal partial class Module1
{
    internal static IsmLoadCause MapLoadingType(ALoadingType.Type cptLoadingType)
    {
        int ismLoadCause;
        // The switch works on the enum's underlying integer, so any unlisted value falls to the
        // default of 10000.
        switch ((int)cptLoadingType)
        {
            case 1: ismLoadCause = 910; break;
            case 3: ismLoadCause = 130; break;
            case 4: ismLoadCause = 120; break;
            case 5: ismLoadCause = 300; break;
            case 6: ismLoadCause = 340; break;
            case 7: ismLoadCause = 350; break;
            case 8: ismLoadCause = 800; break;
            case 9: ismLoadCause = 1010; break;
            case 10: ismLoadCause = 1030; break;
            case 101: ismLoadCause = 1510; break;
            case 201: ismLoadCause = 1520; break;
            case 301: ismLoadCause = 1110; break;
            case 401: ismLoadCause = 1120; break;
            default: ismLoadCause = 10000; break;
        }
        // The integer is cast back without a range check, so a value with no named IsmLoadCause
        // member still comes back unchanged.
        return (IsmLoadCause)ismLoadCause;
    }

    /// <summary>
    /// Returns true whenever no ISM object exists, so a missing object always counts as a mismatch.
    /// Several ISM kinds share one program code: 20 and 30 both give 2, so a program hook of 2
    /// matches either of them.
    /// </summary>
    internal static bool IsRebarHookTypeMismatch(IsmRebarHook ismHook, int cptHookType, bool ismObjExists)
    {
        if (!ismObjExists) return true;
        int cptIsmhook;
        switch ((int)ismHook)
        {
            case 10:
            case 50:
            case 60:
            case 80:
            case 90:
                cptIsmhook = 4;
                break;
            case 20:
            case 30:
                cptIsmhook = 2;
                break;
            case 40:
                cptIsmhook = 3;
                break;
            // Here 0, 70, 1000 and any unlisted kind all fall to code 1.
            case 0:
            case 70:
            case 1000:
            default:
                cptIsmhook = 1;
                break;
        }
        return cptHookType != cptIsmhook;
    }

    /// <summary>
    /// The surface picks a fraction of the thickness, which is added to the boundary elevation and
    /// offset before the story elevation is subtracted. For example, top (1), thickness 0.2,
    /// boundary 3.0, offset 0.1 and story 3.0 give 0.2 + 3.0 + 0.1 - 3.0 = 0.3.
    /// </summary>
    internal static double GetPlacementOffset(double storyElevation, double ismBoundaryElevation, double thickness, IsmPlacementSurface ismPlacement, double ismOffset)
    {
        double cptPlacement;
        switch (ismPlacement)
        {
            case IsmPlacementSurface.IsmPlacementSurfaceTop:
                cptPlacement = 1;
                break;
            case IsmPlacementSurface.IsmPlacementSurfaceMiddle:
                cptPlacement = 0.5;
                break;
            case IsmPlacementSurface.IsmPlacementSurfaceBottom:
                cptPlacement = 0;
                break;
            default:
                // An unknown surface fails this assertion in debug builds; in release builds it is
                // treated as bottom (0).
                System.Diagnostics.Debug.Assert(false);
                cptPlacement = 0;
                break;
        }
        return cptPlacement * thickness + ismBoundaryElevation + ismOffset - storyElevation;
    }

    internal static IIsmMember CastToMember(IIsmObject obj)
    {
        // A direct cast throws InvalidCastException when obj does not implement the interface; a
        // null obj passes through as null.
        return (IIsmMember)obj;
    }

    internal static IIsmCurveMember CastMemberToCurveMember(IIsmMember obj)
    {
        // The as operator returns null instead of throwing when the member is not a curve member.
        return obj as IIsmCurveMember;
    }

    internal static IIsmSurfaceMember CastMemberToSurfaceMember(IIsmMember obj)
    {
        // Gives null for any member that is not a surface member, including curve members.
        return obj as IIsmSurfaceMember;
    }

    internal static IIsmConcrete CastToConcrete(IIsmObject obj)
    {
        return (IIsmConcrete)obj;
    }

    internal static IIsmRebarMaterial CastToRebarMaterial(IIsmObject obj)
    {
        return (IIsmRebarMaterial)obj;
    }

    internal static IIsmSurfaceMember CastToSurfaceMember(IIsmObject obj)
    {
        return (IIsmSurfaceMember)obj;
    }

    internal static IIsmSurfaceMemberModifier CastToSurfaceMemberModifier(IIsmObject obj)
    {
        return (IIsmSurfaceMemberModifier)obj;
    }

    internal static IIsmSurfaceMemberOpening CastToSurfaceMemberOpening(IIsmObject obj)
    {
        return (IIsmSurfaceMemberOpening)obj;
    }

    internal static IIsmCurveMember CastToCurveMember(IIsmObject obj)
    {
        return (IIsmCurveMember)obj;
    }

    internal static IIsmLoadCase CastToLoadCase(IIsmObject obj)
    {
        return (IIsmLoadCase)obj;
    }

    internal static IIsmPointForceMemberLoad CastToPointForceMemberLoad(IIsmObject obj)
    {
        return (IIsmPointForceMemberLoad)obj;
    }

    internal static IIsmCurveForceMemberLoad CastToCurveForceMemberLoad(IIsmObject obj)
    {
        return (IIsmCurveForceMemberLoad)obj;
    }

    internal static IIsmSurfaceForceMemberLoad CastToSurfaceForceMemberLoad(IIsmObject obj)
    {
        return (IIsmSurfaceForceMemberLoad)obj;
    }

    internal static IIsmConcentratedSurfaceRebar CastToConcentratedSurfaceRebar(IIsmObject obj)
    {
        return (IIsmConcentratedSurfaceRebar)obj;
    }

    internal static IIsmAreaSurfaceRebar CastToAreaSurfaceRebar(IIsmObject obj)
    {
        return (IIsmAreaSurfaceRebar)obj;
    }

    internal static IIsmLayerParallelRebar CastToLayerParallelRebar(IIsmObject obj)
    {
        return (IIsmLayerParallelRebar)obj;
    }

    internal static IIsmStory CastToStory(IIsmObject obj)
    {
        return (IIsmStory)obj;
    }

    internal static IIsmSubStructure CastToSubStructure(IIsmObject obj)
    {
        return (IIsmSubStructure)obj;
    }

    /// <summary>
    /// Like the other CastTo helpers, this throws when obj is not a section rather than returning
    /// null.
    /// </summary>
    internal static IIsmSection CastToSection(IIsmObject obj)
    {
        return (IIsmSection)obj;
    }
}
