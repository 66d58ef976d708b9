// Stands in for the objects and the state of the application's engine, the native half of the module
// that calls Module1 and that Module1 calls back. A native slot handed to Module1 holds a GC handle
// to one of the engine's managed objects: an EngineObject behind a NativeHandleNN, an Exception
// behind an AException, a Form behind a dialog, a Cursor behind a cursor; behind an ADwgImportLog a
// List<KeyValuePair<object, DXFReader.ImportStatus>> and behind a NativeDxfEntityCollection a
// List<EngineObject>, both filled only by Module1 (RecordDatabaseObject, Convert*ToDxf).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

internal sealed class EngineObject
{
    private static int s_lastUid;
    private static readonly Dictionary<int, EngineObject> s_objectsByUid = new Dictionary<int, EngineObject>();

    /// <summary>The engine's integer uid of the object, the key of the id maps.</summary>
    internal readonly int Uid = Interlocked.Increment(ref s_lastUid);
    /// <summary>Property values by ISM property name, e.g. "CompressiveStrength".</summary>
    internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
    internal ALoadingType.Type LoadingType;
    /// <summary>ISM ids of the objects made from this one (for a transverse rebar, its bars).</summary>
    internal readonly List<string> BarIds = new List<string>();
    /// <summary>Geometry of a circle (centre and radius) or a polygon (its vertices).</summary>
    internal double CenterX, CenterY, Radius;
    internal readonly List<NativePoint> Points = new List<NativePoint>();

    internal EngineObject()
    {
        lock (s_objectsByUid)
        {
            s_objectsByUid[Uid] = this;
        }
    }

    /// <summary>
    /// The live object with this uid, or null; a destroyed object is no longer found.
    /// </summary>
    internal static EngineObject FindByUid(int uid)
    {
        lock (s_objectsByUid)
        {
            EngineObject engineObject;
            return s_objectsByUid.TryGetValue(uid, out engineObject) ? engineObject : null;
        }
    }

    internal void Destroy()
    {
        lock (s_objectsByUid)
        {
            s_objectsByUid.Remove(Uid);
        }
    }

    /// <summary>
    /// Writes a new GC handle to target into the slot; the engine frees it with Free.
    /// </summary>
    internal static unsafe void Store(void* slot, object target)
    {
        *(long*)slot = (long)GCHandle.ToIntPtr(GCHandle.Alloc(target));
    }

    /// <summary>
    /// The object the slot's handle points at; an empty slot gives null.
    /// </summary>
    internal static unsafe object Target(void* slot)
    {
        long value = *(long*)slot;
        return value == 0L ? null : GCHandle.FromIntPtr(new IntPtr(value)).Target;
    }

    internal static unsafe EngineObject From(void* slot)
    {
        return (EngineObject)Target(slot);
    }

    /// <summary>
    /// Frees the slot's handle, if any, and clears the slot.
    /// </summary>
    internal static unsafe void Free(void* slot)
    {
        long value = *(long*)slot;
        if (value != 0L)
        {
            GCHandle.FromIntPtr(new IntPtr(value)).Free();
        }
        *(long*)slot = 0L;
    }
}

/// <summary>
/// The engine's session, option and output state that Module1 reads and sets through its session
/// and option functions and its DXF writer.
/// </summary>
internal static class ConceptEngine
{
    internal static bool IsmSessionActive, IsAutomatedTest, UseIsmChangeUI, IsmChangeUiSession;
    internal static bool ExportBalanceLoading, ExportSupportMembers;
    /// <summary>User units in office units or metric decimal units; SI otherwise.</summary>
    internal static bool UseOfficeUnits, UseMetricDecimalUnits;
    /// <summary>Foundations are mats; an existing foundation keeps its copied use.</summary>
    internal static bool FoundationIsMat, CopyFoundationUse;
    /// <summary>Widths of the current layer's and block's line weights.</summary>
    internal static double ByLayerLineWidth = 1.0, ByBlockLineWidth = 1.0;
    /// <summary>Id of the application model the ISM read dialog works on.</summary>
    internal static string ApplicationModelId;
    /// <summary>The beam and column layout lines made from ISM members.</summary>
    internal static readonly List<EngineObject> LayoutLines = new List<EngineObject>();
    /// <summary>DXF entities written by Module1's Write* functions, in the current colour and clip.</summary>
    internal static TextWriter DxfOutput = new StringWriter();
    internal static NativeColor DxfColor;
    internal static ClipRectangle? DxfClip;
    /// <summary>Where reported exceptions go.</summary>
    internal static TextWriter ExceptionLog = Console.Error;
}
