/*
 * Casts ISM API objects to narrower interfaces, wraps native helpers for tolerance checks and
 * sorting, builds filter arguments, reads filtered ISM repositories, and normalizes the models
 * that are read. The TryGet methods turn a failed cast into null, while the casting Get methods
 * let an InvalidCastException reach the caller. Reading starts in ReadModelByFilterMode or one of
 * the fixed-mode readers. BuildModeFilterArguments or BuildFilterArguments then fills three ref
 * strings, and those strings go to ReadRepositoryWithUi or ReadRepositoryWithoutUi.
 * ApplyMaterialDefaults and ClearMatchingMaterials run the same three normalization steps in the
 * same order, then change region materials in opposite directions.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using Bentley.Structural.Ism.Api_4_0;
using ISM = Bentley.Structural.Ism.Api_4_0;
using Bentley.Structural.Concept;
using StandardConceptFilter = Bentley.Structural.Concept.StandardConceptFilter;
using IsmUtil = Bentley.Structural.Concept.IsmUtil;

internal partial class Module1
{
    /// <summary>
    /// Native minimum of two doubles; AreNullableDoublesClose uses it to pick the smaller of the
    /// two magnitudes as the base for a relative tolerance.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport(LoadStagesDll, CallingConvention = CallingConvention.Cdecl)]
    internal extern static double Min(double p0, double p1);


    /// <summary>
    /// Takes a pointer to a native comparator object. The Sort wrappers near the end reinterpret
    /// their typed comparator pointers as AComparator* before calling this, so the native side sees
    /// every comparator through the AComparator layout.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport(LoadStagesDll, CallingConvention = CallingConvention.Cdecl)]
    internal unsafe extern static void SortWithNativeComparator(AComparator* p0);


    /// <summary>
    /// Native absolute value, used only by AreNullableDoublesClose to turn signed inputs into
    /// magnitudes before scaling the tolerance.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport(LoadStagesDll, CallingConvention = CallingConvention.Cdecl)]
    internal extern static double Abs(double p0);


    /// <summary>
    /// The native boolean is marshalled as a single byte. The third argument is the absolute
    /// tolerance that AreNullableDoublesClose derives from its relative one.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport(LoadStagesDll, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static bool IsWithinTolerance(double p0, double p1, double p2);

    /// <summary>
    /// An explicit cast of null gives null without throwing, so a null section returns null. A
    /// section that does not implement IIsmConstantSection also returns null, because the catch
    /// replaces the exception.
    /// </summary>
    internal static IIsmConstantSection TryGetConstantSection(IIsmSection obj)
    {
        IIsmConstantSection ret;
    
    
        try
        {
            ret = (IIsmConstantSection)obj;
        }
        catch (InvalidCastException)
        {
            ret = null;
        }

        return ret;
    }

    /// <summary>
    /// Works like TryGetConstantSection: an object that is not an IIsmMember, or a null object,
    /// comes back as null, so callers must check the result before using it.
    /// </summary>
    internal static IIsmMember TryGetMember(IIsmObject obj)
    {
        IIsmMember ret;


        try
        {
            ret = (IIsmMember)obj;
        }
        catch (InvalidCastException)
        {
            ret = null;
        }

        return ret;
    }

    internal static IIsmMember GetMember(IIsmMember obj)
    {
        IIsmMember ret;



        try
        {
            ret = obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }        
        
        return ret;
    }
      
    /// <summary>
    /// Returns null both for a null input and for an object that is not a rebar material; the
    /// caller cannot tell these two cases apart.
    /// </summary>
    internal static IIsmRebarMaterial TryGetRebarMaterial(IIsmObject obj)
    {
        IIsmRebarMaterial ret;
    
        
        try
        {
            ret = (IIsmRebarMaterial)obj;
        }
        catch (InvalidCastException)
        {
            ret = null;
        }
        
        return ret;
    }
    /// <summary>
    /// Lets callers test whether a general ISM object is a curve member; a null result means it is
    /// not one, or the input was null.
    /// </summary>
    internal static IIsmCurveMember TryGetCurveMember(IIsmObject obj)
    {
        IIsmCurveMember ret;
    
        
        try
        {
            ret = (IIsmCurveMember)obj;
        }
        catch (InvalidCastException)
        {
            ret = null;
        }

        return ret;
    }

    /// <summary>
    /// Surface-member counterpart of TryGetCurveMember, with the same null-on-failure result.
    /// </summary>
    internal static IIsmSurfaceMember TryGetSurfaceMember(IIsmObject obj)
    {
        IIsmSurfaceMember ret;


        try
        {
            ret = (IIsmSurfaceMember)obj;
        }
        catch (InvalidCastException)
        {
            ret = null;
        }

        return ret;
    }

    /// <summary>
    /// The catch only rethrows, so a member that is not a curve member raises InvalidCastException
    /// at the caller; a null member passes through as null.
    /// </summary>
    internal static IIsmCurveMember GetCurveMember(IIsmMember obj)
    {
        IIsmCurveMember ret;



        try
        {
            ret = (IIsmCurveMember)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }
        
        return ret;
    }

    /// <summary>
    /// Like GetCurveMember: any member that does not implement IIsmSurfaceMember ends in an
    /// InvalidCastException.
    /// </summary>
    internal static IIsmSurfaceMember GetSurfaceMember(IIsmMember obj)
    {
        IIsmSurfaceMember ret;



        try
        {
            ret = (IIsmSurfaceMember)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }
        
        return ret;
    }

    /// <summary>
    /// Null means the object is not parallel rebar, or the input was null.
    /// </summary>
    internal static IIsmParallelRebar TryGetParallelRebar(IIsmObject obj)
    {
        IIsmParallelRebar ret;
    
        
        try
        {
            ret = (IIsmParallelRebar)obj;
        }
        catch (InvalidCastException)
        {
            ret = null;
        }
        
        return ret;
    }

    /// <summary>
    /// Throws InvalidCastException for any object that is not a surface member region, instead of
    /// returning null.
    /// </summary>
    internal static IIsmSurfaceMemberRegion GetSurfaceMemberRegion(IIsmObject obj)
    {
        IIsmSurfaceMemberRegion ret;



        try
        {
            ret = (IIsmSurfaceMemberRegion)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    // Return true if the two nullable values are equal up to the relative tolerance
    internal static bool AreNullableDoublesClose(double? a, double? b, double relativeTolerance)
    {



        // A null on either side, including both being null, skips the comparison and returns
        // false.
        if ((a != null) && (b != null))
        {

            double absOfMin;

            // When a is zero, min(|a|,|b|) would be zero, so |b| is used as the base. For example,
            // a = 0, b = 5 and relativeTolerance 0.1 give an absolute tolerance of 0.5.
            if (0 == a)
            {

                absOfMin = Abs((Convert.ToDouble(b)));
            }
            else
            {

                // For example, a = 100, b = 101 and relativeTolerance 0.02 give absOfMin = 100,
                // and IsWithinTolerance receives an absolute tolerance of 2.0. When b is zero and
                // a is not, absOfMin is 0 and the tolerance passed is 0.
                absOfMin = Min(Abs((Convert.ToDouble(a))), Abs((Convert.ToDouble(b))));
            }

            return IsWithinTolerance((Convert.ToDouble(a)), (Convert.ToDouble(b)), absOfMin * relativeTolerance);
        }
        else
        {

            return false;
        }

    }

    // Return true if the two nullable values are equal
    internal static bool AreCompressiveStrengthTestsEqual(IsmConcreteCompressiveStrengthTest? a, IsmConcreteCompressiveStrengthTest? b)
    {
        // The lifted == operator is true for two nulls, so the explicit null checks make a null on
        // either side, including both, return false.
        return (a != null) && (b != null) && (a == b);
    }

    // Return true if the two nullable values are equal
    internal static bool ArePropertyCalcsEqual(IsmConcretePropertyCalc? a, IsmConcretePropertyCalc? b)
    {
        return (a != null) && (b != null) && (a == b);
    }

    // Return true if the two nullable values are equal
    internal static bool AreRebarCoatingsEqual(IsmRebarCoating? a, IsmRebarCoating? b)
    {
        return (a != null) && (b != null) && (a == b);
    }

    // Return true if the two nullable values are equal
    internal static bool AreLoadCausesEqual(IsmLoadCause? a, IsmLoadCause? b)
    {
        return (a != null) && (b != null) && (a == b);
    }

    // Return true if the two nullable values are equal
    internal static bool AreAnalysisKindsEqual(IsmAnalysisKind? a, IsmAnalysisKind? b)
    {
        return (a != null) && (b != null) && (a == b);
    }

    // Return true if the two nullable values are equal
    internal static bool AreNullableBoolsEqual(bool? a, bool? b)
    {
        return (a != null) && (b != null) && (a == b);
    }

    /// <summary>
    /// Throws InvalidCastException when the load is not a point force member load.
    /// </summary>
    internal static IIsmPointForceMemberLoad GetPointForceMemberLoad(IIsmLoad obj)
    {
        IIsmPointForceMemberLoad ret;



        try
        {
            ret = (IIsmPointForceMemberLoad)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    internal static IIsmCurveForceMemberLoad GetCurveForceMemberLoad(IIsmLoad obj)
    {
        IIsmCurveForceMemberLoad ret;



        try
        {
            ret = (IIsmCurveForceMemberLoad)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    internal static IIsmSurfaceForceMemberLoad GetSurfaceForceMemberLoad(IIsmLoad obj)
    {
        IIsmSurfaceForceMemberLoad ret;



        try
        {
            ret = (IIsmSurfaceForceMemberLoad)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }



    /// <summary>
    /// The Get casts for perpendicular rebar shapes throw on a shape mismatch; the matching TryGet
    /// versions further down return null instead.
    /// </summary>
    internal static IIsmStraightPerpendicularRebar GetStraightPerpendicularRebar(IIsmPerpendicularRebar obj)
    {
        IIsmStraightPerpendicularRebar ret;



        try
        {
            ret = (IIsmStraightPerpendicularRebar)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    internal static IIsmRectangleTieRebar GetRectangleTieRebar(IIsmPerpendicularRebar obj)
    {
        IIsmRectangleTieRebar ret;



        try
        {
            ret = (IIsmRectangleTieRebar)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    internal static IIsmOpenUTieRebar GetOpenUTieRebar(IIsmPerpendicularRebar obj)
    {
        IIsmOpenUTieRebar ret;



        try
        {
            ret = (IIsmOpenUTieRebar)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    /// <summary>
    /// Depth is nullable on the rebar, so the caller chooses the value used when it is unset. A
    /// depth of 0 counts as set and is returned.
    /// </summary>
    internal static double GetDepthOrDefault(IIsmOpenUTieRebar rebar, double defaultDepth)
    {



        double? nullable = rebar.Depth;

        if (nullable.HasValue)
        {

            return nullable.Value;

        }
        else
        {

            return defaultDepth;

        }
    }

    /// <summary>
    /// Throws InvalidCastException when the region does not also implement
    /// IIsmSurfaceMemberModifier.
    /// </summary>
    internal static IIsmSurfaceMemberModifier GetSurfaceMemberModifier(IIsmSurfaceMemberRegion obj)
    {
        IIsmSurfaceMemberModifier ret;



        try
        {
            ret = (IIsmSurfaceMemberModifier)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    /// <summary>
    /// Null-returning form of GetRectangleTieRebar, used when the shape of the perpendicular rebar
    /// is not known in advance.
    /// </summary>
    internal static IIsmRectangleTieRebar TryGetRectangleTieRebar(IIsmPerpendicularRebar obj)
    {
        IIsmRectangleTieRebar ret;
    
        
        try
        {
            ret = (IIsmRectangleTieRebar)obj;
        }
        catch (InvalidCastException)
        {
            ret = null;
        }
        
        return ret;
    }

    internal static IIsmOpenUTieRebar TryGetOpenUTieRebar(IIsmPerpendicularRebar obj)
    {
        IIsmOpenUTieRebar ret;
    
        
        try
        {
            ret = (IIsmOpenUTieRebar)obj;
        }
        catch (InvalidCastException)
        {
            ret = null;
        }
        
        return ret;
    }

    internal static IIsmStraightPerpendicularRebar TryGetStraightPerpendicularRebar(IIsmPerpendicularRebar obj)
    {
        IIsmStraightPerpendicularRebar ret;
    
        
        try
        {
            ret = (IIsmStraightPerpendicularRebar)obj;
        }
        catch (InvalidCastException)
        {
            ret = null;
        }
        
        return ret;
    }

    internal static IIsmRebarMaterial GetRebarMaterial(IIsmRebarMaterial obj)
    {
        IIsmRebarMaterial ret;



        try
        {
            ret = obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    /// <summary>
    /// The section casts that follow all throw InvalidCastException when the section has a
    /// different kind, so callers must already know which kind they hold.
    /// </summary>
    internal static IIsmFixedParametricSection GetFixedParametricSection(IIsmSection obj)
    {
        IIsmFixedParametricSection ret;



        try
        {
            ret = (IIsmFixedParametricSection)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    internal static IIsmCustomSection GetCustomSection(IIsmSection obj)
    {
        IIsmCustomSection ret;



        try
        {
            ret = (IIsmCustomSection)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    internal static IIsmBuiltUpSection GetBuiltUpSection(IIsmSection obj)
    {
        IIsmBuiltUpSection ret;



        try
        {
            ret = (IIsmBuiltUpSection)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    internal static IIsmVaryingSection GetVaryingSection(IIsmSection obj)
    {
        IIsmVaryingSection ret;



        try
        {
            ret = (IIsmVaryingSection)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    internal static IIsmConcrete GetConcrete(IIsmMaterial obj)
    {
        IIsmConcrete ret;



        try
        {
            ret = (IIsmConcrete)obj;
        }
        catch (InvalidCastException)
        {

            throw;
        }

        return ret;
    }

    // Obtain the story name if it is not null, else return the default text.
    internal static string GetStoryNameOrDefault(IIsmStory story)
    {
        unsafe
        {


            string result;
            // DefaultStoryName is read as a null-terminated UTF-16 string starting at that
            // address. The string is built on every call, even when the story has a name.
            string defaultName = new string((char*)DefaultStoryName);

            result = story.Name;

            // Only null is replaced; an empty name is returned as is.
            return (result != null) ? result : defaultName;
        }
    }

    // Obtain the sub structure name if it is not null, else return the default text.
    internal static string GetSubStructureNameOrDefault(IIsmSubStructure subStruct)
    {
        unsafe
        {


            string result;
            // Same approach as GetStoryNameOrDefault, reading DefaultSubStructureName from memory.
            string defaultName = new string((char*)DefaultSubStructureName);

            result = subStruct.Name;

            return (result != null) ? result : defaultName;
        }
    }

    // Return non-null IsmSurfaceMember "use" value if it has one. Otherwise, return the passed-in default.
    internal static IsmSurfaceMemberUse GetSurfaceMemberUseOrDefault(IIsmSurfaceMember surfMbr, IsmSurfaceMemberUse defaultUse)
    {



        // A set value always wins over the default, even when it equals the default.
        IsmSurfaceMemberUse? nullable = surfMbr.Use;

        if (nullable.HasValue)
        {

            return nullable.Value;

        }
        else
        {

            return defaultUse;

        }
    }

    // Return non-null IsmSurfaceMemberModifier's ModificationPriority if it has one. Otherwise, return the passed-in default.
    internal static int GetModificationPriorityOrDefault(IIsmSurfaceMemberModifier modifier, double defaultPriority)
    {



        // The priority is already an int, so a set value needs no conversion.
        int? nullable = modifier.ModificationPriority;

        if (nullable.HasValue)
        {

            return nullable.Value;

        }
        else
        {

            // The double default is cast to int, which truncates toward zero: 2.9 becomes 2 and
            // -1.5 becomes -1.
            return (int)defaultPriority;

        }
    }

    // Return non-null IsmCurveMember use value if it has one. Otherwise, return the passed-in default.
    internal static IsmCurveMemberUse GetCurveMemberUseOrDefault(IIsmCurveMember curveMbr, IsmCurveMemberUse defaultUse)
    {



        // Curve-member counterpart of GetSurfaceMemberUseOrDefault.
        IsmCurveMemberUse? nullable = curveMbr.Use;

        if (nullable.HasValue)
        {

            return nullable.Value;

        }
        else
        {

            return defaultUse;

        }
    }

    internal unsafe static void SortConcreteStrengths(AConcreteStrengthComparator* comparator)
    {
        // The pointer is reinterpreted, not converted, so the concrete strength comparator must
        // begin with the AComparator layout that the native sort expects.
        SortWithNativeComparator((AComparator*)comparator);
    }

    /// <summary>
    /// Uses the same reinterpreting cast as SortConcreteStrengths.
    /// </summary>
    internal unsafe static void SortRebarAreas(ARebarAreaComparator* comparator)
    {
        SortWithNativeComparator((AComparator*)comparator);
    }

    /// <summary>
    /// Story info and sub structure info comparators from ImportDialogInfoSorter pass through the
    /// same native sort.
    /// </summary>
    internal unsafe static void SortStoryInfos(ImportDialogInfoSorter.AStoryInfoComparator* comparator)
    {
        SortWithNativeComparator((AComparator*)comparator);
    }

    internal unsafe static void SortSubStructureInfos(ImportDialogInfoSorter.ASubStructureInfoComparator* comparator)
    {
        SortWithNativeComparator((AComparator*)comparator);
    }

    internal static string GetFilterDllPath()
    {
        // The filter DLL is looked up next to the assembly that contains this code, not in the
        // working directory.
        System.IO.FileInfo f = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);

        // Joins the directory with a backslash, so the result is a Windows-style path ending in
        // IsmFilters.dll.
        return f.Directory.FullName + "\\" + "IsmFilters.dll";
    }

    #region Remote filtering functions

    // Public function to read in IsmModelfile
    internal static IIsmModel ReadModelWithFilter(string repositoryPath,
        string filterDllPath, string filterClassName, string filterInitializer,
        bool useExtendedUi)
    {
        ISM.IIsmModel mModel;

        // Get Api
        IIsmApi mApi = IsmApi.GetApi();

        // The Ism API reads the model and applies the filter named by the
        // filter dll, class name and initializer.
        if (useExtendedUi)
        {
            // The UI path also passes the object returned by getFilterDialog(). A null model is
            // returned to the caller, the same as on the path without UI.
            mModel = mApi.ReadRepositoryWithUi(repositoryPath,
            filterDllPath,
            filterClassName,
            filterInitializer,
            getFilterDialog());
            if (mModel == null)
            {
                return null;
            }

        }
        else
        {
            // Without the extended UI, the repository is read using only the filter arguments.
            mModel = mApi.ReadRepositoryWithoutUi(repositoryPath,
            filterDllPath,
            filterClassName,
            filterInitializer);
        }


        return mModel;
    }


    // Remote filtering - include only one story and its sub structure related data in an ism model
    internal static void BuildFilterArguments(StandardConceptFilter.FilterSupportMembers filterSupportMembers,
        ref string filterDllPath, ref string filterClassName, ref string filterInitializer)
    {
        // Currently we assume user filter is in the same directory as this client dll.
        System.IO.FileInfo f = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);

        // Repeats what GetFilterDllPath does, then builds the path from the directory.
        String IsmFilterDirName = f.Directory.FullName;

        filterDllPath  = IsmFilterDirName + "\\" + "IsmFilters.dll";

        String filterNameScape = "Bentley.Structural.Concept";

        // The filter class name is the fully qualified
        // Bentley.Structural.Concept.StandardConceptFilter.
        filterClassName = filterNameScape + "" + "." + "StandardConceptFilter";

        // Enum ToString gives the member name. For example, IncludeSupportMembers yields
        // "FilterByDefaultIsmStory IncludeSupportMembers", with no balance load case token.
        filterInitializer = StandardConceptFilter.FilterMode.FilterByDefaultIsmStory.ToString() + " " +  filterSupportMembers.ToString();

    }

    // Remote filtering - generic filter process
    internal static void BuildModeFilterArguments(StandardConceptFilter.FilterMode mode, string storyName, string storyId,
        string subStructureName, string subStructureId,
        StandardConceptFilter.FilterSupportMembers filterSupportMembers,
        StandardConceptFilter.FilterBalanceLoadCase filterBalanceLoadCase,
        ref string filterDllPath, ref string filterClassName, ref string filterInitializer)
    {
        // Currently we assume user filter is in the same directory as this client dll.
        filterDllPath = GetFilterDllPath();

        String filterNameScape = "Bentley.Structural.Concept";

        filterClassName = filterNameScape + "" + "." + "StandardConceptFilter";
        // The initializer always starts with the mode name, and every later token is added after a
        // single space.
        filterInitializer = mode.ToString();
        if (mode == StandardConceptFilter.FilterMode.FilterByLevel)
        {
            // A non-null but empty story name is still emitted as name:"", while the sub structure
            // name is added only when non-empty.
            if (storyName != null)
            {
                filterInitializer = filterInitializer + " " + "name:\"" + storyName + "\"";
            }
            if (!String.IsNullOrEmpty(subStructureName))
            {
                filterInitializer = filterInitializer + " " + "SubStructureName:\"" + subStructureName + "\"";
            }
        }
        else if (mode > StandardConceptFilter.FilterMode.FilterByDefaultIsmStory && mode < StandardConceptFilter.FilterMode.FilterByLevel)
        {
            // This branch depends on the enum's numeric order: it covers only modes that lie
            // strictly between FilterByDefaultIsmStory and FilterByLevel. A null storyId is still
            // written, as id:{}.
            filterInitializer += " " + "id:{" + storyId + "}";
            // A sub structure id takes priority over a sub structure name, so at most one of the
            // two is added.
            if (!string.IsNullOrEmpty(subStructureId))
            {
                filterInitializer += " " + "SubStructureId:{" + subStructureId + "}";
            }
            else if (!string.IsNullOrEmpty( subStructureName ))
            {
                filterInitializer += " " + "SubStructureName:\"" + subStructureName + "\"";
            }
        }
        // For example, FilterByLevel with story "Level 2", sub structure "Core",
        // IncludeSupportMembers and IncludeOnlyBalanceLoadCases gives: FilterByLevel name:"Level
        // 2" SubStructureName:"Core" IncludeSupportMembers IncludeOnlyBalanceLoadCases.
        filterInitializer = filterInitializer + " " + filterSupportMembers.ToString() + " " + filterBalanceLoadCase.ToString();
    }


    // Remote filtering - generic filter process
    internal static IIsmModel ReadModelByFilterMode(StandardConceptFilter.FilterMode mode,
        string repositoryPath, string storyName, string storyId, string subStructureName, string subStructureId,
        StandardConceptFilter.FilterSupportMembers filterSupportMembers,
        StandardConceptFilter.FilterBalanceLoadCase filterBalanceLoadCase,
        bool useExtendedUi)
    {
        String filterDllPath = null;
        String filterClassName = null;
        String filterInitializer = null;
        // The three strings start as null and are all assigned by the builder before the read.
        BuildModeFilterArguments(mode, storyName, storyId, subStructureName, subStructureId, filterSupportMembers, filterBalanceLoadCase, ref filterDllPath, ref filterClassName, ref filterInitializer);

        // Public function to use filter
        return ReadModelWithFilter(repositoryPath, filterDllPath, filterClassName, filterInitializer, useExtendedUi);
    }


    internal static IIsmModel ReadModelByStoryAndSubStructure(string repositoryPath, string storyName, string subStructureName)
    {
        // Public function to read in IsmModelfile
        IIsmApi mApi = IsmApi.GetApi();

        String filterDllPath = null;
        String filterClassName = null;
        String filterInitializer = null;
        // FilterByLevel ignores the id arguments, so passing null for both is enough. Support
        // members are always included, only balance load cases are kept, and no UI is shown.
        BuildModeFilterArguments(StandardConceptFilter.FilterMode.FilterByLevel, storyName, null, subStructureName, null, StandardConceptFilter.FilterSupportMembers.IncludeSupportMembers,
            StandardConceptFilter.FilterBalanceLoadCase.IncludeOnlyBalanceLoadCases, ref filterDllPath, ref filterClassName, ref filterInitializer);

        ISM.IIsmModel mModel;

        // The Ism API reads the model and applies the filter named by the
        // filter dll, class name and initializer.
        mModel = mApi.ReadRepositoryWithoutUi(repositoryPath,
            filterDllPath,
            filterClassName,
            filterInitializer);

        return mModel;
    }


    internal static IIsmModel ReadModelBySupportMembers(string repositoryPath, StandardConceptFilter.FilterSupportMembers filterSupportMembers)
    {
        // Public function to read in IsmModelfile
        IIsmApi mApi = IsmApi.GetApi();

        String filterDllPath = null;
        String filterClassName = null;
        String filterInitializer = null;
        // Uses the default-story mode, so the story depends on the filter's own default rather
        // than on a name or id.
        BuildFilterArguments(filterSupportMembers, ref filterDllPath, ref filterClassName, ref filterInitializer);

        ISM.IIsmModel mModel;

        // The Ism API reads the model and applies the filter named by the
        // filter dll, class name and initializer.
        mModel = mApi.ReadRepositoryWithoutUi(repositoryPath,
            filterDllPath,
            filterClassName,
            filterInitializer);

        return mModel;
    }


    #endregion

    #region Fixes for ISM file issues

    // Put the model in standard form and give surface member regions
    // without a material the material of their surface member
    internal static void ApplyMaterialDefaults(IIsmModel model)
    {
        // Normalization runs before the material pass. The modifiers, which are enumerated later,
        // belong to surface members that have already been put in standard form.
        PutSurfacesInStandardForm(model.GetSurfaceMembers());
        ReverseColumnLocations(model);
        ProcessRebarCollections(model);

        foreach (IIsmSurfaceMember surfMbr in model.GetSurfaceMembers())
        {
            foreach (IIsmSurfaceMemberModifier modifier in surfMbr.Modifiers)
            {
                // Every modifier is cast directly, so a modifier that is not a surface member
                // region throws InvalidCastException and stops the pass partway through.
                IIsmSurfaceMemberRegion region = (IIsmSurfaceMemberRegion)modifier;
                if (region.Material == null)
                {
                    // Only a missing material is filled in; a region that has its own material
                    // keeps it.
                    region.Material = surfMbr.Material;
                }
            }
        }
    }

    // Put the model in standard form and clear the material of surface member
    // regions that have the same material as their surface member
    internal static void ClearMatchingMaterials(IIsmModel model)
    {
        PutSurfacesInStandardForm(model.GetSurfaceMembers());
        ReverseColumnLocations(model);
        ProcessRebarCollections(model);

        foreach (IIsmSurfaceMember surfMbr in model.GetSurfaceMembers())
        {
            foreach (IIsmSurfaceMemberModifier modifier in surfMbr.Modifiers)
            {
                IIsmSurfaceMemberRegion region = (IIsmSurfaceMemberRegion)modifier;
                // Interfaces cannot overload ==, so this is a reference comparison: only the same
                // material object is cleared, not an equal copy. When both are null, nothing
                // changes.
                if (region.Material == surfMbr.Material)
                {
                    region.Material = null;
                }
            }
        }
    }


    // Make every column run from its lower end to its upper end.
    internal static void ReverseColumnLocations(ISM.IIsmModel model)
    {        
        foreach (IIsmMember column in IsmUtil.GetColumns(model))
        {
            ISM.IIsmCurveMember curveMbr = ((ISM.IIsmCurveMember)(column));
            // Columns whose ends are at the same height are left as they are. For example, a start
            // Z of 3.5 and an end Z of 0 cause the location to be reversed.
            if (curveMbr.Location.StartPoint.Z > curveMbr.Location.EndPoint.Z)
            {
                curveMbr.Location = curveMbr.Location.Reversed();
            }
        }
    }


    // Put all rebar collections of the model in standard form
    internal static void ProcessRebarCollections(IIsmModel model)
    {
        // Each kind of rebar collection read from the model is handed to its own standard-form
        // routine, in this fixed order.
        PutCircleTiesInStandardForm(model.GetCircleTieRebars());
        PutCustomRebarsInStandardForm(model.GetCustomPerpendicularRebars());
        PutDiamondTiesInStandardForm(model.GetDiamondTieRebars());
        PutLappedTopTiesInStandardForm(model.GetLappedTopRectangleTieRebars());
        PutOpenUTiesInStandardForm(model.GetOpenUTieRebars());
        PutRectangleTieRebarsInStandardForm(model.GetRectangleTieRebars());
        PutSpiralTieRebarsInStandardForm(model.GetSpiralTieRebars());
        PutStraightPerpendicularRebarsInStandardForm(model.GetStraightPerpendicularRebars());
        PutCircleParallelRebarsInStandardForm(model.GetCircleParallelRebars());
        PutCustomParallelRebarsInStandardForm(model.GetCustomParallelRebars());
        PutGridParallelRebarsInStandardForm(model.GetGridParallelRebars());
        PutLayerParallelRebarsInStandardForm(model.GetLayerParallelRebars());
        PutRectangleParallelRebarsInStandardForm(model.GetRectangleParallelRebars());
        PutConcentratedSurfaceRebarsInStandardForm(model.GetConcentratedSurfaceRebars());
        PutAreaSurfaceRebarsInStandardForm(model.GetAreaSurfaceRebars());
    }

    internal static IIsmStory FindStoryByName(IIsmModel model, string storyName)
    {
        foreach (IIsmStory story in model.GetStories())
        {
            // string.Equals does an ordinal, case-sensitive comparison. A null storyName matches a
            // story whose name is null, and with duplicate names the first story in model order is
            // returned.
            if (string.Equals(story.Name, storyName))
            {
                return story;
            }
        }

        // No match gives null, so callers must check the result.
        return null;
    }
    #endregion
}
