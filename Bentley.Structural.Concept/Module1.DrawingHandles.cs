/*
 * Connects native-side memory slots to managed drawing-database and geometry objects, and reads
 * structural-model values with fallbacks. Each slot's first 8 bytes hold the integer form of a
 * GCHandle. Get methods rebuild the handle and cast its Target. Set methods repoint that existing
 * handle at a new object and return the same slot pointer. Free methods release the handle and
 * zero the slot. No method here allocates a handle, so a slot must already hold a live one before
 * any Get, Set or Free call. The remaining helpers pass native blocks on to a destroy routine,
 * build scaled 3D points from native coordinate records, and substitute caller defaults for unset
 * nullable member properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Ism = Bentley.Structural.Ism.Api_4_0;


internal unsafe partial class Module1
{
    /// <summary>
    /// Turns the slot's 64-bit value back into a GCHandle and returns its Target cast to
    /// KnotCollection. A target of another type throws InvalidCastException, and a null target
    /// returns null. The slot type is SplineSlotHandle, the same type SetKnotCollectionTarget
    /// writes through, so the two must be used on the same slot. SecuritySafeCritical lets
    /// security-transparent code call the getters, while the Set and Free methods are
    /// SecurityCritical.
    /// </summary>
    [SecuritySafeCritical]
    internal static KnotCollection GetKnotCollection(SplineSlotHandle* slot)
    {
        // Reading through long* assumes the handle value sits in the slot's first 8 bytes. A zero
        // value, which is what any Free method leaves behind, makes GCHandle.FromIntPtr throw
        // InvalidOperationException instead of returning an object.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (KnotCollection)handle.Target;
    }

    /// <summary>
    /// Releases the handle stored in the slot, then zeros the slot. The handle value has to be read
    /// before the slot is overwritten, or the handle could no longer be found to free it. Calling
    /// this twice on the same slot fails on the second call, because the zeroed value cannot be
    /// turned back into a handle. DebuggerStepThrough makes the debugger step over the body.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeTextStyleTableHandle(TextStyleTableHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        // Once freed, the handle no longer keeps the TextStyleTable reachable. Clearing the slot
        // on the next line stops the stale handle value from being resolved again.
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Same lookup as the other getters, typed for TextStyleTable. The handle is neither freed nor
    /// changed, so the slot stays usable for later Get, Set or Free calls.
    /// </summary>
    [SecuritySafeCritical]
    internal static TextStyleTable GetTextStyleTable(TextStyleTableHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (TextStyleTable)handle.Target;
    }

    /// <summary>
    /// TextStyleTableRecord counterpart of the release routine. After it returns, the record can be
    /// reached only through references held outside the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeTextStyleTableRecordHandle(TextStyleTableRecordHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Returns whatever object SetTextStyleTableRecordTarget last placed in this handle, cast to
    /// TextStyleTableRecord.
    /// </summary>
    [SecuritySafeCritical]
    internal static TextStyleTableRecord GetTextStyleTableRecord(TextStyleTableRecordHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (TextStyleTableRecord)handle.Target;
    }

    /// <summary>
    /// Frees the AttributeReference handle and zeros the slot, following the same read-free-clear
    /// order as the other release methods.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeAttributeReferenceHandle(AttributeReferenceHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    [SecuritySafeCritical]
    internal static AttributeReference GetAttributeReference(AttributeReferenceHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (AttributeReference)handle.Target;
    }

    /// <summary>
    /// Spline release. Any later GetSpline or SetSplineTarget on this slot throws, because the slot
    /// now holds zero.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeSplineHandle(SplineHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Repoints the existing handle at a new Spline without allocating a new handle, so the slot's
    /// stored value does not change. Anything that reads this slot afterwards sees the new Spline.
    /// The same slot pointer is returned so the result can be passed straight on. Setting the
    /// Target of a freed handle throws InvalidOperationException, so every Set must come before the
    /// matching Free.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static SplineHandleSlot* SetSplineTarget(SplineHandleSlot* slot, Spline target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        // Null is accepted as a target, and GetSpline then returns null rather than throwing.
        handle.Target = target;
        return slot;
    }

    [SecuritySafeCritical]
    internal static Spline GetSpline(SplineHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (Spline)handle.Target;
    }

    /// <summary>
    /// Releases the handle for a DBObjectReferenceCollection. Only the handle is freed; the
    /// collection object itself is not disposed here.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDBObjectReferenceCollectionHandle(DBObjectReferenceCollectionHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// The cast fails with InvalidCastException if the handle was last pointed at some other object
    /// type, so each slot must be used with one object type throughout.
    /// </summary>
    [SecuritySafeCritical]
    internal static DBObjectReferenceCollection GetDBObjectReferenceCollection(DBObjectReferenceCollectionHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (DBObjectReferenceCollection)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeLinetypeTableRecordHandle(LinetypeTableRecordHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    [SecuritySafeCritical]
    internal static LinetypeTableRecord GetLinetypeTableRecord(LinetypeTableRecordHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (LinetypeTableRecord)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeLinetypeTableHandle(LinetypeTableHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    [SecuritySafeCritical]
    internal static LinetypeTable GetLinetypeTable(LinetypeTableHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (LinetypeTable)handle.Target;
    }

    /// <summary>
    /// Arc release, following the same read-free-clear order as the other Free methods.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeArcHandle(ArcHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Returns the Arc held by the handle; a slot that was never set returns null if the handle was
    /// created without a target.
    /// </summary>
    [SecuritySafeCritical]
    internal static Arc GetArc(ArcHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (Arc)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeLineHandle(LineHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    [SecuritySafeCritical]
    internal static Line GetLine(LineHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (Line)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeCircleHandle(CircleHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    [SecuritySafeCritical]
    internal static Circle GetCircle(CircleHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (Circle)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreePolylineHandle(PolylineHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    [SecuritySafeCritical]
    internal static Polyline GetPolyline(PolylineHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (Polyline)handle.Target;
    }

    /// <summary>
    /// Frees the DBPoint handle. Only the GCHandle is released, and the DBPoint object is left
    /// untouched.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDBPointHandle(DBPointHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    [SecuritySafeCritical]
    internal static DBPoint GetDBPoint(DBPointHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (DBPoint)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeSolidHandle(SolidHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    [SecuritySafeCritical]
    internal static Solid GetSolid(SolidHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (Solid)handle.Target;
    }

    /// <summary>
    /// MText release, the last of the Free methods in this class; each one zeros its slot after
    /// freeing.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeMTextHandle(MTextHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    [SecuritySafeCritical]
    internal static MText GetMText(MTextHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (MText)handle.Target;
    }

    /// <summary>
    /// Reinterprets the block pointer as AObject* and hands it to DestroyNativeObject. No GCHandle
    /// is involved, so the handle slots handled elsewhere in this class are not affected.
    /// </summary>
    internal static void ReleaseObject(NativeBlock24* block)
    {
        DestroyNativeObject((AObject*)block);
    }

    /// <summary>
    /// Places a UcsTable in the slot's existing handle and returns the slot for chaining.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static UcsTableHandleSlot* SetUcsTableTarget(UcsTableHandleSlot* slot, UcsTable target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Takes a BlockHandleSlot but stores a UcsTableRecord in it. GetUcsTableRecord reads the same
    /// slot type, so these two must be applied to the same slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static BlockHandleSlot* SetUcsTableRecordTarget(BlockHandleSlot* slot, UcsTableRecord target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Casts the BlockHandleSlot's target to UcsTableRecord. If a different object type was stored
    /// in that slot, the cast throws InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static UcsTableRecord GetUcsTableRecord(BlockHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (UcsTableRecord)handle.Target;
    }

    /// <summary>
    /// LayerTable setter. Like every setter here, it leaves the slot's value as it is and changes
    /// only what the handle references.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static LayerTableHandleSlot* SetLayerTableTarget(LayerTableHandleSlot* slot, LayerTable target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static LayerTableRecordHandleSlot* SetLayerTableRecordTarget(LayerTableRecordHandleSlot* slot, LayerTableRecord target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static BlockTableHandleSlot* SetBlockTableTarget(BlockTableHandleSlot* slot, BlockTable target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// BlockTableRecord setter. Writing a new target releases the handle's hold on the previous
    /// record, unless other references keep that record alive.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static BlockTableRecordHandleSlot* SetBlockTableRecordTarget(BlockTableRecordHandleSlot* slot, BlockTableRecord target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Accepts any Entity, so a Line, Arc or other derived object can sit behind this slot. A
    /// getter that casts to a narrower type would then depend on what was actually stored.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static EntityHandleSlot* SetEntityTarget(EntityHandleSlot* slot, Entity target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static HatchLoopHandleSlot* SetHatchLoopTarget(HatchLoopHandleSlot* slot, HatchLoop target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static BulgeVertexCollectionHandleSlot* SetBulgeVertexCollectionTarget(BulgeVertexCollectionHandleSlot* slot, BulgeVertexCollection target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static Curve2dCollectionHandleSlot* SetCurve2dCollectionTarget(Curve2dCollectionHandleSlot* slot, Curve2dCollection target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static Vertex2dHandleSlot* SetVertex2dTarget(Vertex2dHandleSlot* slot, Vertex2d target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static BulgeVertexHandleSlot* SetBulgeVertexTarget(BulgeVertexHandleSlot* slot, BulgeVertex target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// The handle holds the List&lt;Point2d&gt; instance itself rather than a copy. Later changes
    /// made to that list are therefore visible through the handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static PointListHandleSlot* SetPoint2dListTarget(PointListHandleSlot* slot, List<Point2d> target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static Curve2dHandleSlot* SetCurve2dTarget(Curve2dHandleSlot* slot, Curve2d target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static NurbCurve2dHandleSlot* SetNurbCurve2dTarget(NurbCurve2dHandleSlot* slot, NurbCurve2d target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Stores a Point3dCollection. Because the handle references the same collection instance,
    /// points added after this call are visible to anything reading the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static Point3dCollectionHandleSlot* SetPoint3dCollectionTarget(Point3dCollectionHandleSlot* slot, Point3dCollection target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static DoubleCollectionHandleSlot* SetDoubleCollectionTarget(DoubleCollectionHandleSlot* slot, DoubleCollection target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Writes the KnotCollection that GetKnotCollection reads back from the same SplineSlotHandle
    /// slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static SplineSlotHandle* SetKnotCollectionTarget(SplineSlotHandle* slot, KnotCollection target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static TextStyleTableHandleSlot* SetTextStyleTableTarget(TextStyleTableHandleSlot* slot, TextStyleTable target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static TextStyleTableRecordHandleSlot* SetTextStyleTableRecordTarget(TextStyleTableRecordHandleSlot* slot, TextStyleTableRecord target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static AttributeReferenceHandleSlot* SetAttributeReferenceTarget(AttributeReferenceHandleSlot* slot, AttributeReference target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// DBObjectReferenceCollection setter, paired with GetDBObjectReferenceCollection and
    /// FreeDBObjectReferenceCollectionHandle on the same slot type.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static DBObjectReferenceCollectionHandleSlot* SetDBObjectReferenceCollectionTarget(DBObjectReferenceCollectionHandleSlot* slot, DBObjectReferenceCollection target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static LinetypeTableRecordHandleSlot* SetLinetypeTableRecordTarget(LinetypeTableRecordHandleSlot* slot, LinetypeTableRecord target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static LinetypeTableHandleSlot* SetLinetypeTableTarget(LinetypeTableHandleSlot* slot, LinetypeTable target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static ArcHandleSlot* SetArcTarget(ArcHandleSlot* slot, Arc target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static LineHandleSlot* SetLineTarget(LineHandleSlot* slot, Line target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static CircleHandleSlot* SetCircleTarget(CircleHandleSlot* slot, Circle target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static PolylineHandleSlot* SetPolylineTarget(PolylineHandleSlot* slot, Polyline target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static DBPointHandleSlot* SetDBPointTarget(DBPointHandleSlot* slot, DBPoint target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static SolidHandleSlot* SetSolidTarget(SolidHandleSlot* slot, Solid target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// MText setter, the last of the Set methods. Each Set method returns its input slot unchanged.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static MTextHandleSlot* SetMTextTarget(MTextHandleSlot* slot, MText target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    internal static void ReleaseComparator(NativeBlock16Alt* comparator)
    {
        SortWithNativeComparator((AComparator*)comparator);
    }

    /// <summary>
    /// Takes the same reinterpret-and-destroy path as ReleaseObject, for a different native block
    /// type.
    /// </summary>
    internal static void ReleaseLinkedObject(NativeBlock24Beta* block)
    {
        DestroyNativeObject((AObject*)block);
    }

    /// <summary>
    /// A third entry point into DestroyNativeObject, so each native block type can be released
    /// without a cast at the call site.
    /// </summary>
    internal static void ReleaseSharedObject(NativeBlock24Alt* block)
    {
        DestroyNativeObject((AObject*)block);
    }

    /// <summary>
    /// Treats the force pointer as a ForceRecord, reads its location, and multiplies each
    /// coordinate by unitScale before building the point through the Ism geometry API. The location
    /// is looked up again for each of the three coordinates. Example: a location of (2, 3, 0.5)
    /// with unitScale 1000 gives the point (2000, 3000, 500).
    /// </summary>
    internal static Ism.IIsmPoint3D ToIsmPoint3D(CptForce* point, double unitScale)
    {
        return IsmApi.GetApi().GeometryApi.NewPoint3D(
            GetLocationX(GetForceLocation((ForceRecord*)point)) * unitScale,
            GetLocationY(GetForceLocation((ForceRecord*)point)) * unitScale,
            GetLocationZ(GetForceLocation((ForceRecord*)point)) * unitScale);
    }

    /// <summary>
    /// Builds a 3D point from a native 2D point plus a separate elevation, scaling all three
    /// values. Because zVal is multiplied by unitScale too, it must be in the same units as the
    /// point's coordinates. Example: the point (1.5, 4) with zVal 3 and unitScale 0.001 gives
    /// (0.0015, 0.004, 0.003).
    /// </summary>
    internal static Ism.IIsmPoint3D ToIsmPoint3D(NativePoint* point2D, double zVal, double unitScale)
    {
        return IsmApi.GetApi().GeometryApi.NewPoint3D(
            GetPointX(GetPoint2D((PointRecord*)point2D)) * unitScale,
            GetPointY(GetPoint2D((PointRecord*)point2D)) * unitScale,
            zVal * unitScale);
    }

    /// <summary>
    /// Returns the story's ReferenceElevation when it is set, otherwise the caller's default.
    /// Example: a null elevation with defaultRefElev 0 returns 0, while a set elevation of 12.5
    /// returns 12.5 whatever the default is.
    /// </summary>
    internal static double GetStoryReferenceElevationOrDefault(Ism.IIsmStory story, double defaultRefElev)
    {
        double? refElev = story.ReferenceElevation;
        return refElev.HasValue ? refElev.Value : defaultRefElev;
    }

    /// <summary>
    /// Falls back to defaultThickness only when Thickness is null. An explicit thickness of 0 is
    /// returned as 0 and is not replaced by the default.
    /// </summary>
    internal static double GetSurfaceMemberThicknessOrDefault(Ism.IIsmSurfaceMemberRegion surfMbr, double defaultThickness)
    {
        double? thickness = surfMbr.Thickness;
        return thickness.HasValue ? thickness.Value : defaultThickness;
    }

    /// <summary>
    /// Same pattern for Offset. Example: Offset null with defaultOffset −0.1 gives −0.1, and Offset
    /// 0.05 gives 0.05.
    /// </summary>
    internal static double GetSurfaceMemberOffsetOrDefault(Ism.IIsmSurfaceMemberRegion surfMbr, double defaultOffset)
    {
        double? offset = surfMbr.Offset;
        return offset.HasValue ? offset.Value : defaultOffset;
    }

    /// <summary>
    /// Reads Thickness with the same null test and returns the same result as
    /// GetSurfaceMemberThicknessOrDefault for the same arguments.
    /// </summary>
    internal static double GetSurfaceMemberThicknessFallback(Ism.IIsmSurfaceMemberRegion surfMbr, double defaultThickness)
    {
        double? thickness = surfMbr.Thickness;
        return thickness.HasValue ? thickness.Value : defaultThickness;
    }

    /// <summary>
    /// Resolves the section placement point, returning defaultPlacement when the member has none
    /// set.
    /// </summary>
    internal static Ism.IsmSectionPlacementPoint GetCurvePlacementPointOrDefault(Ism.IIsmCurveMember curveMbr, Ism.IsmSectionPlacementPoint defaultPlacement)
    {
        Ism.IsmSectionPlacementPoint? placement = curveMbr.PlacementPoint;
        return placement.HasValue ? placement.Value : defaultPlacement;
    }

    /// <summary>
    /// Reads RAxisRotationFixity1 and returns the caller's default when it is null. The five
    /// methods that follow use the same pattern for the other axis and rotation/translation
    /// combinations with suffix 1, so an unset value never reaches the caller as null.
    /// </summary>
    internal static bool GetCurveRAxisRotationFixityOrDefault(Ism.IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool? fixity = curveMbr.RAxisRotationFixity1;
        return fixity.HasValue ? fixity.Value : defaultFixity;
    }

    internal static bool GetCurveSAxisRotationFixityOrDefault(Ism.IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool? fixity = curveMbr.SAxisRotationFixity1;
        return fixity.HasValue ? fixity.Value : defaultFixity;
    }

    /// <summary>
    /// Example: TAxisRotationFixity1 unset with defaultFixity true returns true, while an explicit
    /// false is returned as false.
    /// </summary>
    internal static bool GetCurveTAxisRotationFixityOrDefault(Ism.IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool? fixity = curveMbr.TAxisRotationFixity1;
        return fixity.HasValue ? fixity.Value : defaultFixity;
    }

    internal static bool GetCurveRAxisTranslationFixityOrDefault(Ism.IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool? fixity = curveMbr.RAxisTranslationFixity1;
        return fixity.HasValue ? fixity.Value : defaultFixity;
    }

    internal static bool GetCurveSAxisTranslationFixityOrDefault(Ism.IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool? fixity = curveMbr.SAxisTranslationFixity1;
        return fixity.HasValue ? fixity.Value : defaultFixity;
    }

    /// <summary>
    /// TAxisTranslationFixity1 with a fallback. An explicit value always takes priority over the
    /// default.
    /// </summary>
    internal static bool GetCurveTAxisTranslationFixityOrDefault(Ism.IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool? fixity = curveMbr.TAxisTranslationFixity1;
        return fixity.HasValue ? fixity.Value : defaultFixity;
    }

    /// <summary>
    /// The only method here that reads a property with suffix 2, RAxisRotationFixity2. It uses the
    /// same null fallback as its suffix-1 counterpart.
    /// </summary>
    internal static bool GetCurveRAxisRotationFixity2OrDefault(Ism.IIsmCurveMember curveMbr, bool defaultFixity)
    {
        bool? fixity = curveMbr.RAxisRotationFixity2;
        return fixity.HasValue ? fixity.Value : defaultFixity;
    }
}
