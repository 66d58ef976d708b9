// Stands in for the engine side of the application's module: the Module1 functions and fields that
// only touch the engine's own objects and state (see EngineObject.cs), the copy and release helpers
// of the NativeHandleNN values, the engine's texts, dialogs, cursors, DXF writer and option flags.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

internal unsafe partial class Module1
{
    /// <summary>The native library behind the DllImports (native/ConceptNative.c).</summary>
    internal const string LoadStagesDll = "ConceptNative";

    internal static bool IsmApplicationNameSet;
    internal static ObjectId ActiveLayoutId;
    // Hidden texts of the engine: empty here.
    internal static readonly char* DefaultStoryName = EmptyNativeText();
    internal static readonly char* DefaultSubStructureName = EmptyNativeText();

    private static char* EmptyNativeText()
    {
        char* text = (char*)Marshal.AllocHGlobal(sizeof(char));
        *text = '\0';
        return text;
    }

    internal static string dmi()
    {
        return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
    }

    /// <summary>The engine marks an undefined double as NaN.</summary>
    internal static bool IS_UNDEFINED(double value)
    {
        return double.IsNaN(value);
    }

    #region NativeHandleNN copy and release

    /// <summary>
    /// A copy gets its own GC handle to the same engine object; an empty value copies as empty.
    /// </summary>
    private static void CopyEngineHandle(void* target, void* source)
    {
        object engineObject = EngineObject.Target(source);
        *(long*)target = 0L;
        if (engineObject != null)
        {
            EngineObject.Store(target, engineObject);
        }
    }

    internal static void CopyNativeHandle01(NativeHandle01* @this, NativeHandle01* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle01(NativeHandle01* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle02(NativeHandle02* @this, NativeHandle02* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle02(NativeHandle02* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle03(NativeHandle03* @this, NativeHandle03* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle03(NativeHandle03* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle04(NativeHandle04* @this, NativeHandle04* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle04(NativeHandle04* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle05(NativeHandle05* @this, NativeHandle05* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle05(NativeHandle05* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle06(NativeHandle06* @this, NativeHandle06* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle06(NativeHandle06* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle07(NativeHandle07* @this, NativeHandle07* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle07(NativeHandle07* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle08(NativeHandle08* @this, NativeHandle08* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle08(NativeHandle08* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle09(NativeHandle09* @this, NativeHandle09* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle09(NativeHandle09* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle10(NativeHandle10* @this, NativeHandle10* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle10(NativeHandle10* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle11(NativeHandle11* @this, NativeHandle11* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle11(NativeHandle11* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle12(NativeHandle12* @this, NativeHandle12* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle12(NativeHandle12* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle13(NativeHandle13* @this, NativeHandle13* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle13(NativeHandle13* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle14(NativeHandle14* @this, NativeHandle14* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle14(NativeHandle14* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle15(NativeHandle15* @this, NativeHandle15* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle15(NativeHandle15* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle16(NativeHandle16* @this, NativeHandle16* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle16(NativeHandle16* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle17(NativeHandle17* @this, NativeHandle17* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle17(NativeHandle17* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle18(NativeHandle18* @this, NativeHandle18* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle18(NativeHandle18* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle19(NativeHandle19* @this, NativeHandle19* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle19(NativeHandle19* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle20(NativeHandle20* @this, NativeHandle20* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle20(NativeHandle20* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle21(NativeHandle21* @this, NativeHandle21* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle21(NativeHandle21* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle22(NativeHandle22* @this, NativeHandle22* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle22(NativeHandle22* @this) { EngineObject.Free(@this); }
    internal static void CopyAppObjectHandle(AppObjectHandle* @this, AppObjectHandle* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseAppObjectHandle(AppObjectHandle* @this) { EngineObject.Free(@this); }
    internal static void CopyNativeHandle24(NativeHandle24* @this, NativeHandle24* rhs) { CopyEngineHandle(@this, rhs); }
    internal static void ReleaseNativeHandle24(NativeHandle24* @this) { EngineObject.Free(@this); }

    #endregion

    #region Engine objects

    /// <summary>The handle value of the object; GetObjectUid reads its uid.</summary>
    internal static void* GetObjectHandle(NativeRecord34* p)
    {
        return (void*)*(long*)p;
    }

    internal static int GetObjectUid(void* p)
    {
        return ((EngineObject)GCHandle.FromIntPtr(new IntPtr(p)).Target).Uid;
    }

    internal static ALoadingType.Type GetLoadingType(AppObjectHandle* loading)
    {
        return EngineObject.From(loading).LoadingType;
    }

    /// <summary>A copy of the transverse rebar's bar ids; the caller pads or cuts it.</summary>
    internal static IList<string> GetBarIds(AppObjectHandle* cptTransRebar)
    {
        return new List<string>(EngineObject.From(cptTransRebar).BarIds);
    }

    /// <summary>The location is the X, Y, Z at the start of the force record.</summary>
    internal static void* GetForceLocation(ForceRecord* p)
    {
        return &p->X;
    }

    internal static double GetLocationX(void* p) { return ((double*)p)[0]; }
    internal static double GetLocationY(void* p) { return ((double*)p)[1]; }
    internal static double GetLocationZ(void* p) { return ((double*)p)[2]; }

    internal static bool IsNullPointer(NativeBuffer* p, long nullValue)
    {
        return (long)p == nullValue;
    }

    internal static void* GetNativeChars(NativeChar* s)
    {
        return &s->Chars;
    }

    internal static void* GetCharPointer(void* chars)
    {
        return *(char**)chars;
    }

    /// <summary>
    /// Destroys or disposes the object behind the slot, then frees the slot.
    /// </summary>
    internal static void DestroyNativeObject(AObject* o)
    {
        object target = EngineObject.Target(o);
        EngineObject engineObject = target as EngineObject;
        if (engineObject != null)
        {
            engineObject.Destroy();
        }
        IDisposable disposable = target as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
        }
        EngineObject.Free(o);
    }

    internal static void ReleaseObject(AObject* o)
    {
        DestroyNativeObject(o);
    }

    internal static void ReportException(AException* e)
    {
        Exception exception = (Exception)EngineObject.Target(e);
        ConceptEngine.ExceptionLog.Write(FormatExceptionReport(exception, exception.GetType().Name));
    }

    #endregion

    #region Dialogs and cursors

    internal static void ShowDialog(QDialog* dialog)
    {
        ((Form)EngineObject.Target(dialog)).ShowDialog();
    }

    /// <summary>Shows the status dialog if it is hidden and repaints it.</summary>
    internal static void UpdateDialog(UIDialog* dialog)
    {
        Form form = (Form)EngineObject.Target(dialog);
        if (!form.Visible)
        {
            form.Show();
        }
        form.Refresh();
    }

    internal static void ApplyCursor(SetCursor* cursor)
    {
        Cursor.Current = (Cursor)EngineObject.Target(cursor);
    }

    internal static string getFilterDialog()
    {
        return ConceptEngine.ApplicationModelId;
    }

    #endregion

    #region Session and options

    internal static void ResetIsmSessionFlags()
    {
        ConceptEngine.IsmSessionActive = false;
        ConceptEngine.ExportBalanceLoading = false;
        ConceptEngine.ExportSupportMembers = false;
    }

    internal static bool IsIsmSessionActive() { return ConceptEngine.IsmSessionActive; }
    internal static void StoreExportBalanceLoading(bool exportBalanceLoading) { ConceptEngine.ExportBalanceLoading = exportBalanceLoading; }
    internal static bool GetExportBalanceLoading() { return ConceptEngine.ExportBalanceLoading; }
    internal static void StoreExportSupportMembers(bool exportSupportMembers) { ConceptEngine.ExportSupportMembers = exportSupportMembers; }

    internal static void BeginIsmSession(bool isAutomatedTest, bool useIsmChangeUI)
    {
        ConceptEngine.IsmSessionActive = true;
        ConceptEngine.IsmChangeUiSession = false;
        ConceptEngine.IsAutomatedTest = isAutomatedTest;
        ConceptEngine.UseIsmChangeUI = useIsmChangeUI;
    }

    internal static void BeginIsmChangeUiSession(bool isAutomatedTest, bool useIsmChangeUI)
    {
        BeginIsmSession(isAutomatedTest, useIsmChangeUI);
        ConceptEngine.IsmChangeUiSession = true;
    }

    internal static void EndIsmSession()
    {
        ConceptEngine.IsmSessionActive = false;
    }

    internal static void ClearIsmSession()
    {
        ConceptEngine.IsmSessionActive = false;
        ConceptEngine.IsmChangeUiSession = false;
        ConceptEngine.IsAutomatedTest = false;
        ConceptEngine.UseIsmChangeUI = false;
    }

    internal static bool UsesOfficeUnits() { return ConceptEngine.UseOfficeUnits; }
    internal static bool UsesMetricDecimalUnits() { return ConceptEngine.UseMetricDecimalUnits; }
    internal static bool IsFoundationMat() { return ConceptEngine.FoundationIsMat; }
    internal static bool CopiesFoundationUse() { return ConceptEngine.CopyFoundationUse; }
    internal static double GetByLayerLineWidth() { return ConceptEngine.ByLayerLineWidth; }
    internal static double GetByBlockLineWidth() { return ConceptEngine.ByBlockLineWidth; }

    #endregion

    #region DXF writer

    internal static void SetDxfColor(NativeColor* color)
    {
        ConceptEngine.DxfColor = *color;
    }

    internal static void SetDxfClipRect(ClipRectangle* clipRect)
    {
        ConceptEngine.DxfClip = *clipRect;
    }

    internal static void WritePoint(NativePoint* point)
    {
        if (BeginDxfEntity("POINT", point->X, point->Y, point->X, point->Y))
        {
            WriteDxfPair(10, point->X);
            WriteDxfPair(20, point->Y);
            WriteDxfPair(30, 0.0);
        }
    }

    internal static void WriteCircle(NativeHandle03* circle)
    {
        EngineObject c = EngineObject.From(circle);
        if (BeginDxfEntity("CIRCLE", c.CenterX - c.Radius, c.CenterY - c.Radius, c.CenterX + c.Radius, c.CenterY + c.Radius))
        {
            WriteDxfPair(10, c.CenterX);
            WriteDxfPair(20, c.CenterY);
            WriteDxfPair(30, 0.0);
            WriteDxfPair(40, c.Radius);
        }
    }

    /// <summary>A solid-filled HATCH whose one boundary loop is the polygon.</summary>
    internal static void WriteHatchPolygon(NativeHandle02* poly)
    {
        List<NativePoint> points = EngineObject.From(poly).Points;
        double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
        foreach (NativePoint p in points)
        {
            minX = Math.Min(minX, p.X); minY = Math.Min(minY, p.Y);
            maxX = Math.Max(maxX, p.X); maxY = Math.Max(maxY, p.Y);
        }
        if (!BeginDxfEntity("HATCH", minX, minY, maxX, maxY))
        {
            return;
        }
        WriteDxfPair(10, 0.0); WriteDxfPair(20, 0.0); WriteDxfPair(30, 0.0);
        WriteDxfPair(210, 0.0); WriteDxfPair(220, 0.0); WriteDxfPair(230, 1.0);
        WriteDxfPair(2, "SOLID"); WriteDxfPair(70, 1); WriteDxfPair(71, 0);
        WriteDxfPair(91, 1); WriteDxfPair(92, 2); WriteDxfPair(72, 0); WriteDxfPair(73, 1);
        WriteDxfPair(93, points.Count);
        foreach (NativePoint p in points)
        {
            WriteDxfPair(10, p.X);
            WriteDxfPair(20, p.Y);
        }
        WriteDxfPair(97, 0); WriteDxfPair(75, 0); WriteDxfPair(76, 1); WriteDxfPair(98, 0);
    }

    /// <summary>
    /// Starts an entity in the current colour unless its extent lies wholly outside the clip
    /// rectangle, in which case nothing is written and the result is false.
    /// </summary>
    private static bool BeginDxfEntity(string type, double minX, double minY, double maxX, double maxY)
    {
        ClipRectangle? clip = ConceptEngine.DxfClip;
        if (clip.HasValue && (maxX < clip.Value.MinX || minX > clip.Value.MaxX || maxY < clip.Value.MinY || minY > clip.Value.MaxY))
        {
            return false;
        }
        NativeColor color = ConceptEngine.DxfColor;
        WriteDxfPair(0, type);
        WriteDxfPair(8, "0");
        WriteDxfPair(420, (color.Red << 16) | (color.Green << 8) | color.Blue);
        return true;
    }

    private static void WriteDxfPair(int code, object value)
    {
        ConceptEngine.DxfOutput.WriteLine(code.ToString(CultureInfo.InvariantCulture));
        ConceptEngine.DxfOutput.WriteLine(Convert.ToString(value, CultureInfo.InvariantCulture));
    }

    #endregion
}
