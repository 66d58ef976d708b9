using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

// Drawing import: the text and curve entities that the engine's DXF reader takes from a drawing.

internal partial class Module1
{
    /// <summary>
    /// Set by SetUnitConversionFactor, cleared by DisableTestMode.
    /// </summary>
    internal static bool TestModeOn;

    /// <summary>
    /// While UseEnabled2PaperUnits holds, the lengths of imported text are multiplied by
    /// Enabled2PaperUnitsFactor.
    /// </summary>
    internal static bool UseEnabled2PaperUnits;
    internal static double Enabled2PaperUnitsFactor = 1.0;

    /// <summary>
    /// Adds the points of one curve of a composite: those of each sub-curve of a nested composite,
    /// otherwise the start point of a segment.
    /// </summary>
    internal static DXFReader.ImportStatus ConvertCurveToDxf(Curve2d curve, List<Point2d> pointList)
    {
        DXFReader.ImportStatus status = CollectCompositeCurvePoints(curve, pointList);
        if (status == DXFReader.ImportStatus.Unsupported)
        {
            status = CollectCurveStartPoint(curve, pointList);
        }
        return status;
    }

    internal static unsafe DXFReader.ImportStatus ConvertMTextToDxf(MText mtext, NativeDxfEntityCollection* dxfEntities)
    {
        return AddDxfText(dxfEntities, mtext.Contents, mtext.Location, mtext.TextHeight, mtext.Rotation, mtext.Attachment);
    }

    /// <summary>
    /// A single-line attribute sits on its baseline from its left end.
    /// </summary>
    internal static unsafe DXFReader.ImportStatus ConvertDBTextToDxf(AttributeReference attribute, NativeDxfEntityCollection* dxfEntities)
    {
        return AddDxfText(dxfEntities, attribute.TextString, attribute.Position, attribute.Height, attribute.Rotation, AttachmentPoint.BottomLeft);
    }

    /// <summary>
    /// Adds one text entity of the engine to the collection; position and height are in paper units
    /// while UseEnabled2PaperUnits holds.
    /// </summary>
    private static unsafe DXFReader.ImportStatus AddDxfText(NativeDxfEntityCollection* dxfEntities, string text, Point3d position,
        double height, double rotation, AttachmentPoint attachment)
    {
        double factor = UseEnabled2PaperUnits ? Enabled2PaperUnitsFactor : 1.0;
        EngineObject dxfText = new EngineObject();
        dxfText.Properties["Text"] = text;
        dxfText.Properties["X"] = position.X * factor;
        dxfText.Properties["Y"] = position.Y * factor;
        dxfText.Properties["Height"] = height * factor;
        dxfText.Properties["Rotation"] = rotation;
        dxfText.Properties["Attachment"] = attachment;
        ((List<EngineObject>)EngineObject.Target(dxfEntities)).Add(dxfText);
        return DXFReader.ImportStatus.Drawn;
    }

    /// <summary>
    /// Logs the drawing object with the status of its import.
    /// </summary>
    internal static unsafe void RecordDatabaseObject(ADwgImportLog* importLog, object @object, DXFReader.ImportStatus status)
    {
        ((List<KeyValuePair<object, DXFReader.ImportStatus>>)EngineObject.Target(importLog)).Add(
            new KeyValuePair<object, DXFReader.ImportStatus>(@object, status));
    }
}
