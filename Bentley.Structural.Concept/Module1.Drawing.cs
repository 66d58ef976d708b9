/*
 * Connects native callers to the AutoCAD managed API for DXF/DWG import and drawing. The importers
 * sort text, attribute and 2D curve objects into DXFReader.ImportStatus values, and either append
 * curve points to a caller's list or pass text to converters. The Graphics2DDXF callbacks send
 * points, circles, hatch polygons, colours and clip rectangles to DXF writers; the other
 * drawing-state calls have empty bodies. Managed objects cross to native code through slots that
 * each hold a GCHandle as a 64-bit value. Store methods allocate a handle, Get methods read its
 * Target, Set methods swap the target, and Free methods release the handle and zero the slot, so a
 * slot must not be read again once it is freed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

internal partial class Module1
{
	/// <summary>
	/// Turns a native string buffer into a managed string, returning null when the buffer pointer
	/// is null rather than touching it.
	/// </summary>
	internal unsafe static string ReadNativeString(NativeBuffer* aString)
	{
		if (IsNullPointer(aString, 0L))
		{
			return null;
		}
		// The string constructor that takes a char pointer copies characters up to the first null
		// character, so the native buffer must be null-terminated.
		return new string((char*)GetCharPointer(GetNativeChars((NativeChar*)aString)));
	}

	/// <summary>
	/// Passes a DWG import exception to the general exception reporter by viewing it as its base
	/// exception type.
	/// </summary>
	internal unsafe static void ReportDwgImportException(ADwgImportException* exception)
	{
		ReportException((AException*)exception);
	}

	/// <summary>
	/// Records one database object together with its ImportStatus in the import log.
	/// </summary>
	internal unsafe static void LogImportStatus(ADwgImportLog* importLog, object @object, DXFReader.ImportStatus status)
	{
		RecordDatabaseObject(importLog, @object, status);
	}

	internal unsafe static void DisplayStatusDialog(StatusDialog* dialog)
	{
		UpdateDialog((UIDialog*)dialog);
	}

	/// <summary>
	/// Only MText is converted here; any other entity type reports Unsupported and adds nothing to
	/// dxfEntities.
	/// </summary>
	internal unsafe static DXFReader.ImportStatus ImportMTextEntity(Entity entity, NativeDxfEntityCollection* dxfEntities)
	{
		MText mTextEntity = entity as MText;
		if (mTextEntity == null)
		{
			return DXFReader.ImportStatus.Unsupported;
		}
		return ConvertMTextToDxf(mTextEntity, dxfEntities);
	}

	/// <summary>
	/// Only attribute references are handled; plain DBText objects return Unsupported.
	/// </summary>
	internal unsafe static DXFReader.ImportStatus ImportDBTextEntity(DBText dbText, NativeDxfEntityCollection* dxfEntities)
	{
		AttributeReference attributeReference = dbText as AttributeReference;
		if (attributeReference == null)
		{
			return DXFReader.ImportStatus.Unsupported;
		}
		// Hidden attributes return Invisible before any conversion, so they never reach
		// dxfEntities.
		if (attributeReference.Invisible)
		{
			return DXFReader.ImportStatus.Invisible;
		}
		// A multiline attribute is converted through its embedded MText, so it takes the same path
		// as a standalone MText entity.
		if (attributeReference.IsMTextAttribute)
		{
			return ConvertMTextToDxf(attributeReference.MTextAttribute, dxfEntities);
		}
		return ConvertDBTextToDxf(attributeReference, dxfEntities);
	}

	/// <summary>
	/// Flattens a composite curve by passing each sub-curve, in order, to ConvertCurveToDxf, which
	/// appends to the same pointList.
	/// </summary>
	internal static DXFReader.ImportStatus CollectCompositeCurvePoints(Curve2d curve, List<Point2d> pointList)
	{
		CompositeCurve2d compositeCurve2d = curve as CompositeCurve2d;
		if (compositeCurve2d == null)
		{
			return DXFReader.ImportStatus.Unsupported;
		}
		Curve2d[] curves = compositeCurve2d.GetCurves();
		int index = 0;
		// With no sub-curves the loop is skipped, and the method still returns Drawn with
		// pointList unchanged.
		if (0 < curves.Length)
		{
			do
			{
				ConvertCurveToDxf(curves[index], pointList);
				index++;
			}
			while (index < curves.Length);
		}
		return DXFReader.ImportStatus.Drawn;
	}

	/// <summary>
	/// Sorts one 2D curve by its concrete type; only a bounded line segment adds to pointList.
	/// </summary>
	internal static DXFReader.ImportStatus CollectCurveStartPoint(Curve2d curve, List<Point2d> pointList)
	{
		DXFReader.ImportStatus result;
		// An unbounded Line2d adds no points and is reported as VanishedNonPlanar.
		if (curve as Line2d != null)
		{
			result = DXFReader.ImportStatus.VanishedNonPlanar;
		}
		else
		{
			LineSegment2d lineSegment2d = curve as LineSegment2d;
			if (lineSegment2d != null)
			{
				// Only the start point is added. For a chain of segments this gives one point per
				// segment.
				pointList.Add(lineSegment2d.StartPoint);
				result = DXFReader.ImportStatus.Drawn;
			}
			else
			{
				// A Ray2d is reported as InvisibleOpening; any other curve type is Unsupported.
				// Neither case adds a point.
				result = ((curve as Ray2d != null) ? DXFReader.ImportStatus.InvisibleOpening : DXFReader.ImportStatus.Unsupported);
			}
		}
		return result;
	}

	/// <summary>
	/// Maps an AutoCAD lineweight to a drawing width in the range 1 to 10. ByLayer and ByBlock take
	/// their widths from separate lookups.
	/// </summary>
	internal static double ConvertLineWeightToWidth(LineWeight autocadLineWeight)
	{
		if (LineWeight.ByLayer == autocadLineWeight)
		{
			return GetByLayerLineWidth();
		}
		if (LineWeight.ByBlock == autocadLineWeight)
		{
			return GetByBlockLineWidth();
		}
		// ByLayer and ByBlock are handled above, so this catches any other negative lineweight and
		// gives it the minimum width 1.0.
		if ((int)autocadLineWeight < 0)
		{
			return 1.0;
		}
		// Lineweight values are hundredths of a millimetre, scaled by four: 25 gives 0.25 * 4 =
		// 1.0, 50 gives 2.0, and 211 gives 8.44. Anything below 25 is raised to 1.0.
		double a = Max(1.0, (int)autocadLineWeight / 100.0 * 4.0);
		// The result is capped, so 300 (which would give 12.0) returns 10.0.
		return Min(10.0, a);
	}

	/// <summary>
	/// Builds the matrix that takes object-coordinate points to world coordinates for an object
	/// with the given normal and elevation.
	/// </summary>
	internal unsafe static Matrix3d CreateOcsToWorldMatrix(Vector3d* ocsNormal, double ocsElevation)
	{
		// The elevation is an offset along the object's own Z, applied before the plane-to-world transform.
		Vector3d dispVector = new Vector3d(0.0, 0.0, ocsElevation);
		Matrix3d matrix3d = Matrix3d.Displacement(dispVector);
		// With ocsNormal (0,0,1) the plane-to-world part is the identity, so the OCS point (1,2,0)
		// at elevation 5 becomes world (1,2,5).
		Matrix3d result = Matrix3d.PlaneToWorld(*ocsNormal);
		// The right-hand matrix acts first: points are shifted by the elevation, then rotated
		// into the plane of ocsNormal, so the elevation runs along the normal.
		return result * matrix3d;
	}

	/// <summary>
	/// Applies a matrix, such as one from CreateOcsToWorldMatrix, to a copy of the pointed-to
	/// point; the caller's point is not changed.
	/// </summary>
	internal unsafe static Point3d TransformOcsPoint(Matrix3d* matrix, Point3d* ocsPoint)
	{
		Point3d point3d = *ocsPoint;
		return point3d.TransformBy(*matrix);
	}

	/// <summary>
	/// Turns on test mode and sets paper-unit scaling from unitConvFactorMom. The testMode pointer
	/// is returned without being read.
	/// </summary>
	internal unsafe static SetDxfReaderTestMode* SetUnitConversionFactor(SetDxfReaderTestMode* testMode, double unitConvFactorMom)
	{
		TestModeOn = true;
		// An undefined factor turns off paper-unit scaling and keeps the stored factor as it was;
		// a defined one turns scaling on and stores the factor.
		if (IS_UNDEFINED(unitConvFactorMom))
		{
			UseEnabled2PaperUnits = false;
		}
		else
		{
			UseEnabled2PaperUnits = true;
			Enabled2PaperUnitsFactor = unitConvFactorMom;
		}
		return testMode;
	}

	/// <summary>
	/// Clears both flags set by SetUnitConversionFactor. Enabled2PaperUnitsFactor keeps its last
	/// value, but it is not applied while UseEnabled2PaperUnits is false.
	/// </summary>
	internal unsafe static void DisableTestMode(SetDxfReaderTestMode* testMode)
	{
		UseEnabled2PaperUnits = false;
		TestModeOn = false;
	}

	/// <summary>
	/// Resets ActiveLayoutId to ObjectId.Null.
	/// </summary>
	internal static void ClearDefaultObjectId()
	{
		ActiveLayoutId = ObjectId.Null;
	}

	/// <summary>
	/// Combines vertical and horizontal text alignment into one AutoCAD attachment point. For
	/// example, VertMiddle with HorRight gives MiddleRight.
	/// </summary>
	internal unsafe static AttachmentPoint GetAttachmentPoint(Graphics2DDXF* graphics, AGraphics.HorizontalTextControl hAlign, AGraphics.VerticalTextControl vAlign)
	{
		switch (vAlign)
		{
		case AGraphics.VerticalTextControl.VertTop:
			switch (hAlign)
			{
			case AGraphics.HorizontalTextControl.HorLeft:
				return AttachmentPoint.TopLeft;
			case AGraphics.HorizontalTextControl.HorRight:
				return AttachmentPoint.TopRight;
			case AGraphics.HorizontalTextControl.HorCenter:
				return AttachmentPoint.TopCenter;
			}
			break;
		case AGraphics.VerticalTextControl.VertBottom:
			switch (hAlign)
			{
			case AGraphics.HorizontalTextControl.HorLeft:
				return AttachmentPoint.BottomLeft;
			case AGraphics.HorizontalTextControl.HorRight:
				return AttachmentPoint.BottomRight;
			case AGraphics.HorizontalTextControl.HorCenter:
				return AttachmentPoint.BottomCenter;
			}
			break;
		case AGraphics.VerticalTextControl.VertMiddle:
			switch (hAlign)
			{
			case AGraphics.HorizontalTextControl.HorLeft:
				return AttachmentPoint.MiddleLeft;
			case AGraphics.HorizontalTextControl.HorRight:
				return AttachmentPoint.MiddleRight;
			case AGraphics.HorizontalTextControl.HorCenter:
				return AttachmentPoint.MiddleCenter;
			}
			break;
		}
		// A combination not listed above, whether an unlisted vertical or horizontal value, falls
		// back to BottomLeft.
		return AttachmentPoint.BottomLeft;
	}

	/// <summary>
	/// Point, circle and hatch callbacks pass their geometry straight to the DXF writers; the
	/// graphics pointer is not used.
	/// </summary>
	internal unsafe static void DrawPointEntity(Graphics2DDXF* graphics, NativePoint* point)
	{
		WritePoint(point);
	}

	internal unsafe static void ResetGraphicsState(Graphics2DDXF* graphics)
	{
	}

	internal unsafe static void DrawCircleEntity(Graphics2DDXF* graphics, NativeHandle03* circle)
	{
		WriteCircle(circle);
	}

	internal unsafe static void DrawHatchPolygon(Graphics2DDXF* graphics, NativeHandle02* poly, double angle, double spacing)
	{
		// The angle and spacing arguments are not passed on; only the polygon reaches
		// WriteHatchPolygon.
		WriteHatchPolygon(poly);
	}

	internal unsafe static void EndHatchDrawing(Graphics2DDXF* graphics)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CanSkipAttributes(Graphics2DDXF* graphics)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVisibilityOverridden(Graphics2DDXF* graphics)
	{
		return true;
	}

	internal unsafe static void SetObjectLayer(Graphics2DDXF* graphics, AGraphics.ObjectLayer newLayer)
	{
	}

	internal unsafe static void SetDrawPriority(Graphics2DDXF* graphics, int newPriority)
	{
	}

	/// <summary>
	/// Line, fill and text colours all go to the same SetDxfColor call, so this target does not
	/// tell the three apart.
	/// </summary>
	internal unsafe static void SetLineColor(Graphics2DDXF* graphics, NativeColor* newColor)
	{
		SetDxfColor(newColor);
	}

	internal unsafe static void SetFillColor(Graphics2DDXF* graphics, NativeColor* newColor)
	{
		SetDxfColor(newColor);
	}

	internal unsafe static void SetTextColor(Graphics2DDXF* graphics, NativeColor* newColor)
	{
		SetDxfColor(newColor);
	}

	internal unsafe static void SetLineType(Graphics2DDXF* graphics, AGraphics.LineType newLineType)
	{
	}

	internal unsafe static void SetDrawMode(Graphics2DDXF* graphics, AGraphics.Mode newMode)
	{
	}

	internal unsafe static void SetBackMode(Graphics2DDXF* graphics, AGraphics.BackMode newBackMode)
	{
	}

	internal unsafe static void SetLineWidth(Graphics2DDXF* graphics, double newLineWidth)
	{
	}

	internal unsafe static void SetLineScale(Graphics2DDXF* graphics, double newLineScale)
	{
	}

	internal unsafe static void SetLineTypeScale(Graphics2DDXF* graphics, double newLineTypeScale)
	{
	}

	/// <summary>
	/// Only the clip rectangle is passed on; width and height are not used.
	/// </summary>
	internal unsafe static void SetClipRectangle(Graphics2DDXF* graphics, int width, int height, ClipRectangle* clipRect)
	{
		SetDxfClipRect(clipRect);
	}

	internal unsafe static void ResetClipRectangle(Graphics2DDXF* graphics)
	{
	}

	internal unsafe static void SetClipEnabled(Graphics2DDXF* graphics, [MarshalAs(UnmanagedType.U1)] bool on)
	{
	}

	internal unsafe static void FlushDrawBuffer(Graphics2DDXF* graphics)
	{
	}

	internal unsafe static void EndBlockDraw(Graphics2DDXF* graphics)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsRotationSupported(Graphics2DDXF* graphics)
	{
		return false;
	}

	internal unsafe static void BeginGraphicsObject(Graphics2DDXF* graphics, int gfxObjID)
	{
	}

	internal unsafe static void FlushGraphicsObject(Graphics2DDXF* graphics)
	{
	}

	internal unsafe static void EndGraphicsObject(Graphics2DDXF* graphics, int gfxObjID)
	{
	}

	internal unsafe static void EndDrawSession(Graphics2DDXF* graphics)
	{
	}

	/// <summary>
	/// Starts the managed DXF file support; pairs with TerminateDxfFile.
	/// </summary>
	internal static void InitializeDxfFile()
	{
		ManagedDXFFile.initialize();
	}

	internal static void TerminateDxfFile()
	{
		ManagedDXFFile.terminate();
	}

	/// <summary>
	/// Disposes the Database held in the slot, if there is one, then clears the target. The
	/// GCHandle itself stays allocated, so the slot can be given a new target later.
	/// </summary>
	internal unsafe static void ReleaseDatabaseHandle(DatabaseHandle* slot)
	{
		IDisposable reference = GetDatabaseHandleTarget((DatabaseHandleSlot*)slot);
		if (reference != null)
		{
			reference.Dispose();
		}
		SetDatabaseHandleTarget((DatabaseHandleSlot*)slot, null);
	}

	/// <summary>
	/// Reads the Database currently in the slot; this is null after ReleaseDatabaseHandle.
	/// </summary>
	internal unsafe static Database GetDatabaseFromHandle(DatabaseHandle* slot)
	{
		return GetDatabaseHandleTarget((DatabaseHandleSlot*)slot);
	}

	/// <summary>
	/// Same pattern as ReleaseDatabaseHandle: dispose the Transaction, then null the target while
	/// keeping the handle.
	/// </summary>
	internal unsafe static void ReleaseTransactionHandle(TransactionHandle* slot)
	{
		IDisposable reference = GetTransactionHandleTarget((TransactionHandleSlot*)slot);
		if (reference != null)
		{
			reference.Dispose();
		}
		SetTransactionHandleTarget((TransactionHandleSlot*)slot, null);
	}

	internal unsafe static Transaction GetTransactionFromHandle(TransactionHandle* slot)
	{
		return GetTransactionHandleTarget((TransactionHandleSlot*)slot);
	}

	internal unsafe static Plane GetPlaneFromHandle(PlaneHandle* slot)
	{
		return GetPlaneHandleTarget((PlaneHandleSlot*)slot);
	}

	/// <summary>
	/// Allocates a new normal GCHandle, which keeps target alive until the handle is freed, and
	/// writes its value into the slot's first 8 bytes. Whatever value the slot held before is
	/// overwritten.
	/// </summary>
	internal unsafe static UcsTableRecordHandle* StoreUcsTableRecordHandle(UcsTableRecordHandle* slot, UcsTableRecord target)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(target);
		*(long*)slot = (long)value;
		return slot;
	}

	internal unsafe static LayerTableRecordHandle* StoreLayerTableRecordHandle(LayerTableRecordHandle* slot, LayerTableRecord target)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(target);
		*(long*)slot = (long)value;
		return slot;
	}

	internal unsafe static EntityHandle* StoreEntityHandle(EntityHandle* slot, Entity target)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(target);
		*(long*)slot = (long)value;
		return slot;
	}

	/// <summary>
	/// GetEntityFromHandle and ResolveEntityHandle both read the same slot target in the same way.
	/// </summary>
	internal unsafe static Entity GetEntityFromHandle(EntityHandle* slot)
	{
		return GetEntityHandleTarget((EntityHandleSlot*)slot);
	}

	internal unsafe static Entity ResolveEntityHandle(EntityHandle* slot)
	{
		return GetEntityHandleTarget((EntityHandleSlot*)slot);
	}

	internal unsafe static Vertex2dHandle* StoreVertex2dHandle(Vertex2dHandle* slot, Vertex2d target)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(target);
		*(long*)slot = (long)value;
		return slot;
	}

	internal unsafe static Vertex2d GetVertex2dFromHandle(Vertex2dHandle* slot)
	{
		return GetVertex2dHandleTarget((Vertex2dHandleSlot*)slot);
	}

	internal unsafe static BulgeVertexHandle* StoreBulgeVertexHandle(BulgeVertexHandle* slot, BulgeVertex target)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(target);
		*(long*)slot = (long)value;
		return slot;
	}

	internal unsafe static BulgeVertex GetBulgeVertexFromHandle(BulgeVertexHandle* slot)
	{
		return GetBulgeVertexHandleTarget((BulgeVertexHandleSlot*)slot);
	}

	internal unsafe static List<Point2d> GetPointListFromHandle(PointListHandle* slot)
	{
		return GetPointListHandleTarget((PointListHandleSlot*)slot);
	}

	internal unsafe static Curve2dHandle* StoreCurve2dHandle(Curve2dHandle* slot, Curve2d target)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(target);
		*(long*)slot = (long)value;
		return slot;
	}

	internal unsafe static Curve2d GetCurve2dFromHandle(Curve2dHandle* slot)
	{
		return GetCurve2dHandleTarget((Curve2dHandleSlot*)slot);
	}

	/// <summary>
	/// Disposes the Spline currently in the slot, if any, before storing target in its place.
	/// </summary>
	internal unsafe static void ReplaceSplineHandle(SplineHandle* slot, Spline target)
	{
		IDisposable reference = GetSpline((SplineHandleSlot*)slot);
		if (reference != null)
		{
			reference.Dispose();
		}
		SetSplineTarget((SplineHandleSlot*)slot, target);
	}

	internal unsafe static ArcHandle* StoreArcHandle(ArcHandle* slot, Arc target)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(target);
		*(long*)slot = (long)value;
		return slot;
	}

	/// <summary>
	/// Each Free method turns the stored 64-bit value back into a GCHandle, frees it, and writes
	/// zero into the slot. Freeing twice, or reading a zeroed slot, fails because the value is no
	/// longer a valid handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeDatabaseHandle(DatabaseHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	/// <summary>
	/// Each Set method changes only the Target of the existing handle, so the slot must already
	/// hold an allocated handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static DatabaseHandleSlot* SetDatabaseHandleTarget(DatabaseHandleSlot* slot, Database t)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Target = t;
		return slot;
	}

	/// <summary>
	/// Each Get method casts Target to the expected type. Storing a different type under that slot
	/// makes the cast throw.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Database GetDatabaseHandleTarget(DatabaseHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (Database)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeTransactionHandle(TransactionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static TransactionHandleSlot* SetTransactionHandleTarget(TransactionHandleSlot* slot, Transaction t)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Target = t;
		return slot;
	}

	[SecuritySafeCritical]
	internal unsafe static Transaction GetTransactionHandleTarget(TransactionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (Transaction)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreePlaneHandle(PlaneHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static PlaneHandleSlot* SetPlaneHandleTarget(PlaneHandleSlot* slot, Plane t)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Target = t;
		return slot;
	}

	[SecuritySafeCritical]
	internal unsafe static Plane GetPlaneHandleTarget(PlaneHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (Plane)handle.Target;
	}

	/// <summary>
	/// The UCS table, point and double collection, block and layer table slots use the same
	/// free-then-zero pattern as the Database slot.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeUcsTableHandle(UcsTableHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static UcsTable GetUcsTableHandleTarget(UcsTableHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (UcsTable)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreePoint3dCollectionHandle(Point3dCollectionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static Point3dCollection GetPoint3dCollectionHandleTarget(Point3dCollectionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (Point3dCollection)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeDoubleCollectionHandle(DoubleCollectionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static DoubleCollection GetDoubleCollectionHandleTarget(DoubleCollectionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (DoubleCollection)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeBlockHandle(BlockHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeLayerTableHandle(LayerTableHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static LayerTable GetLayerTableHandleTarget(LayerTableHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (LayerTable)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeLayerTableRecordHandle(LayerTableRecordHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static LayerTableRecord GetLayerTableRecordHandleTarget(LayerTableRecordHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (LayerTableRecord)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeBlockTableHandle(BlockTableHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static BlockTable GetBlockTableHandleTarget(BlockTableHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (BlockTable)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeBlockTableRecordHandle(BlockTableRecordHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static BlockTableRecord GetBlockTableRecordHandleTarget(BlockTableRecordHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (BlockTableRecord)handle.Target;
	}

	/// <summary>
	/// The Entity slot is also read by GetEntityFromHandle and ResolveEntityHandle, and filled by
	/// StoreEntityHandle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeEntityHandle(EntityHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static Entity GetEntityHandleTarget(EntityHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (Entity)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHatchLoopHandle(HatchLoopHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static HatchLoop GetHatchLoopHandleTarget(HatchLoopHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (HatchLoop)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeBulgeVertexCollectionHandle(BulgeVertexCollectionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static BulgeVertexCollection GetBulgeVertexCollectionHandleTarget(BulgeVertexCollectionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (BulgeVertexCollection)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeCurve2dCollectionHandle(Curve2dCollectionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static Curve2dCollection GetCurve2dCollectionHandleTarget(Curve2dCollectionHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (Curve2dCollection)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeVertex2dHandle(Vertex2dHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static Vertex2d GetVertex2dHandleTarget(Vertex2dHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (Vertex2d)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeBulgeVertexHandle(BulgeVertexHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static BulgeVertex GetBulgeVertexHandleTarget(BulgeVertexHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (BulgeVertex)handle.Target;
	}

	/// <summary>
	/// The point list in this slot is the one filled by the curve point collectors when it is
	/// passed to them.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreePointListHandle(PointListHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static List<Point2d> GetPointListHandleTarget(PointListHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (List<Point2d>)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeCurve2dHandle(Curve2dHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static Curve2d GetCurve2dHandleTarget(Curve2dHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (Curve2d)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeNurbCurve2dHandle(NurbCurve2dHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static NurbCurve2d GetNurbCurve2dHandleTarget(NurbCurve2dHandleSlot* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		return (NurbCurve2d)handle.Target;
	}

	/// <summary>
	/// Releases the handle behind a spline slot and zeroes it, like the other Free methods.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeSplineHandle(SplineSlotHandle* slot)
	{
		IntPtr target = new IntPtr(*(long*)slot);
		GCHandle handle = (GCHandle)target;
		handle.Free();
		*(long*)slot = 0L;
	}
}
