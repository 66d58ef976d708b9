// Stands in for the native types of the application's engine that Module1 receives only as pointers
// (or, for ExportControl, by value). A slot type is 8 bytes that hold a GC handle to the engine's
// managed object (see EngineObject); the record types carry the fields the engine's functions read.
using System;

// Slots holding a GC handle to a drawing-database or ISM object.
internal struct ArcHandle { private long m_value; }
internal struct BlockHandleSlot { private long m_value; }
internal struct BulgeVertexHandle { private long m_value; }
internal struct Curve2dCollectionHandleSlot { private long m_value; }
internal struct Curve2dHandle { private long m_value; }
internal struct Curve2dHandleSlot { private long m_value; }
internal struct DBObjectReferenceCollectionHandleSlot { private long m_value; }
internal struct DBPointHandleSlot { private long m_value; }
internal struct DatabaseHandle { private long m_value; }
internal struct DatabaseHandleSlot { private long m_value; }
internal struct DoubleCollectionHandleSlot { private long m_value; }
internal struct EntityHandle { private long m_value; }
internal struct EntityHandleSlot { private long m_value; }
internal struct HatchLoopHandleSlot { private long m_value; }
internal struct LayerTableHandleSlot { private long m_value; }
internal struct LayerTableRecordHandle { private long m_value; }
internal struct LayerTableRecordHandleSlot { private long m_value; }
internal struct LineHandleSlot { private long m_value; }
internal struct LinetypeTableHandleSlot { private long m_value; }
internal struct LinetypeTableRecordHandleSlot { private long m_value; }
internal struct MTextHandleSlot { private long m_value; }
internal struct NurbCurve2dHandleSlot { private long m_value; }
internal struct PlaneHandle { private long m_value; }
internal struct PlaneHandleSlot { private long m_value; }
internal struct Point3dCollectionHandleSlot { private long m_value; }
internal struct PointListHandle { private long m_value; }
internal struct PointListHandleSlot { private long m_value; }
internal struct PolylineHandleSlot { private long m_value; }
internal struct SolidHandleSlot { private long m_value; }
internal struct SplineHandle { private long m_value; }
internal struct SplineHandleSlot { private long m_value; }
internal struct SplineSlotHandle { private long m_value; }
internal struct TextStyleTableHandleSlot { private long m_value; }
internal struct TextStyleTableRecordHandleSlot { private long m_value; }
internal struct TransactionHandle { private long m_value; }
internal struct TransactionHandleSlot { private long m_value; }
internal struct UcsTableHandleSlot { private long m_value; }
internal struct UcsTableRecordHandle { private long m_value; }
internal struct Vertex2dHandle { private long m_value; }
internal struct Vertex2dHandleSlot { private long m_value; }
internal struct ArcHandleSlot { private long m_value; }
internal struct AttributeReferenceHandleSlot { private long m_value; }
internal struct BlockTableHandleSlot { private long m_value; }
internal struct BlockTableRecordHandleSlot { private long m_value; }
internal struct BulgeVertexHandleSlot { private long m_value; }
internal struct BulgeVertexCollectionHandleSlot { private long m_value; }
internal struct CircleHandleSlot { private long m_value; }
internal struct ApiHandle { private long m_value; }
internal struct GeometryApiHandle { private long m_value; }
internal struct GeometryApiRef { private long m_value; }
internal struct ModelHandle { private long m_value; }
internal struct ModelRef { private long m_value; }
internal struct StoryHandle { private long m_value; }

// Slots holding a GC handle to an engine object: an EngineObject, an Exception (AException and the
// exceptions derived from it), a Form (the dialogs), a Cursor, a list (the import log and the DXF
// entity collection) or the DXF writer's state.
internal struct AObject { private long m_value; }
internal struct NativeBlock24 { private long m_value; }
internal struct NativeBlock24Alt { private long m_value; }
internal struct NativeBlock24Beta { private long m_value; }
internal struct AFilter { private long m_value; }
internal struct BackEndErrorHandler { private long m_value; }
internal struct AException { private long m_value; }
internal struct ASilentException { private long m_value; }
internal struct ADwgImportException { private long m_value; }
internal struct ADwgImportLog { private long m_value; }
internal struct QDialog { private long m_value; }
internal struct UIDialog { private long m_value; }
internal struct StatusDialog { private long m_value; }
internal struct NewIsmRepositoryDialog { private long m_value; }
internal struct IsmErrorLogDialog { private long m_value; }
internal struct IsmSetMaterialDialog { private long m_value; }
internal struct SetCursor { private long m_value; }
internal struct NormalCursor { private long m_value; }
internal struct Graphics2DDXF { private long m_value; }
internal struct NativeDxfEntityCollection { private long m_value; }
internal struct SetDxfReaderTestMode { private long m_value; }
internal struct NativeRecord34 { private long m_value; }

// Records whose fields the engine's functions read.
internal struct APoint2D { internal double X, Y; }
internal struct PointRecord { internal APoint2D Point; }
internal struct NativePoint { internal double X, Y; }
internal struct CptForce { internal double X, Y, Z; }
internal struct ForceRecord { internal double X, Y, Z; }
internal struct ClipRectangle { internal double MinX, MinY, MaxX, MaxY; }
internal struct NativeColor { internal byte Red, Green, Blue; }
internal unsafe struct NativeChar { internal char* Chars; }
internal struct NativeBuffer { internal NativeChar Text; }

/// <summary>
/// The base layout of every comparator block, as native/ConceptNative.c reads it: Compare is a
/// cdecl int (const void*, const void*) that orders ElementSize-byte elements.
/// </summary>
internal unsafe struct AComparator
{
    internal void* Elements;
    internal long Count;
    internal long ElementSize;
    internal IntPtr Compare;
}
internal struct ARebarAreaComparator { internal AComparator Base; }
internal struct AConcreteStrengthComparator { internal AComparator Base; }
internal struct ABackendPriorityAreaComparator { internal AComparator Base; }
internal struct NativeBlock16Alt { internal AComparator Base; }
internal struct ImportDialogInfoSorter
{
    internal struct AStoryInfoComparator { internal AComparator Base; }
    internal struct ASubStructureInfoComparator { internal AComparator Base; }
}

// Containers of the engine's enums.
internal struct DXFReader
{
    internal enum ImportStatus { Drawn, Unsupported, Invisible, InvisibleOpening, VanishedNonPlanar }
}
internal struct AGraphics
{
    internal enum HorizontalTextControl { HorLeft, HorRight, HorCenter }
    internal enum VerticalTextControl { VertTop, VertBottom, VertMiddle }
    internal enum ObjectLayer { }
    internal enum LineType { }
    internal enum Mode { }
    internal enum BackMode { }
}
internal struct ALoadingType
{
    // Values 0 to 10 and 101, 201, 301, 401 (see Module1.MapLoadingType).
    internal enum Type { }
}
internal struct CopyProtection
{
    internal enum LicenseType { None, Commercial, Trial, Evaluation, Academic }
}
internal enum ExportControl { DoNotExport, Export }
internal struct IsmTestData
{
    internal enum SlabName
    {
        SLAB_RECT_BOUNDARY, SLAB_RECT_OPENING_1, SLAB_RECT_OPENING_2, SLAB_RECT_OPENING_3, SLAB_RECT_OPENING_4,
        SLAB_RECT_OPENING_5, SLAB_RECT_FOR_ARC, SLAB_RECT_OPENING_FOR_ARC_1, SLAB_RECT_OPENING_FOR_ARC_2,
        SLAB_CONCAVE_BOUNDARY, SLAB_CONCAVE_OPENING_1, SLAB_CONCAVE_OPENING_2, SLAB_CONCAVE_OPENING_3,
        SLAB_CONCAVE_JOIN_OPENING_1, SLAB_CONCAVE_JOIN_OPENING_2, SLAB_CONCAVE_JOIN_OPENING_3,
        SLAB_CONCAVE_VERYTHIN_OPENING_1, SLAB_CONCAVE_VERYTHIN_OPENING_2,
        SLAB_CONCAVE_VERYTHIN_OPENING_CROSSSECTION_IN_STARTING_POINT, SLAB_CONCAVE_OUTTRIM_MIDDLE,
        SLAB_CONCAVE_OUTTRIM_MIDDLE_OPENING_1, SLAB_CONCAVE_OUTTRIM_MIDDLE_OPENING_2, SLAB_CURVE_OPENING,
        SLAB_CURVE_OPENING_MULTI_1, SLAB_CURVE_OPENING_MULTI_2, SLAB_CURVE_OPENING_LINE, SLAB_CURVE_OPENING_LINE_2,
        SLAB_CURVE_OPENING_LINE_3, SLAB_CURVE_OPENING_LINE_4, SLAB_CURVE_OPENING_AUTOSHOW_HATCH,
        SLAB_CURVE_PLURAL_UN_CONNECT_STEP1, SLAB_CURVE_PLURAL_UN_CONNECT_STEP2, SLAB_CURVE_PLURAL_UN_CONNECT_STEP3,
        SLAB_CURVE_PLURAL_UN_CONNECT_STEP4, SLAB_CURVE_PLURAL_UN_CONNECT_STEP5, SLAB_CURVE_PLURAL_UN_CONNECT_STEP6,
        SLAB_CURVE_PLURAL_UN_CONNECT_STEP7, SLAB_CURVE_PLURAL_UN_CONNECT_STEP8, SLAB_CURVE_PLURAL_UN_CONNECT_STEP9,
        SLAB_CURVE_PLURAL_UN_CONNECT_STEP10, SLAB_CURVE_UN_CONNECT_OPENING_1, SLAB_CURVE_VERTICAL_LINE,
        SLAB_CURVE_GHOST_LINE, SLAB_CURVE_GHOST_LINE_AUTOSHOW_HATCH, SLAB_CURVE_MIXED_CENTER_BOX,
        SLAB_CURVE_MIXED_CENTER_CIRCLE, SLAB_CURVE_UNCENTER_CIRCLE, SLAB_CURVE_UNCENTER_BOX,
        SLAB_CURVE_UNCENTER_7STEP_BOX, SLAB_RECT_SELVIZA_ENDD_VERTICAL, SLAB_RECT_SELVIZA_EEND_VERTICAL
    }
}
