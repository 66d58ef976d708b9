// Stand-in for the drawing-database runtime: the database objects, entities and enums that the
// Concept module reads, and the host services base class that DwgHost overrides.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite
    }

    public enum FindFileHint
    {
        Default,
        CompiledShapeFile,
        TrueTypeFontFile,
        XRefDrawing,
        PatternFile,
        ArxApplication,
        FontMapFile
    }

    /// <summary>
    /// Line weights in hundredths of a millimetre; the special weights are negative.
    /// </summary>
    public enum LineWeight
    {
        ByLayer = -1,
        ByBlock = -2,
        ByLineWeightDefault = -3
    }

    /// <summary>
    /// Where a multiline text sits relative to its location, numbered as in DXF.
    /// </summary>
    public enum AttachmentPoint
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9
    }

    /// <summary>
    /// Identifies a database object; Null identifies none.
    /// </summary>
    public struct ObjectId
    {
        private readonly DBObject m_object;

        internal ObjectId(DBObject dbObject)
        {
            m_object = dbObject;
        }

        public static readonly ObjectId Null = new ObjectId();

        public bool IsNull { get { return m_object == null; } }

        internal DBObject Object { get { return m_object; } }
    }

    public class DBObject : IDisposable
    {
        public DBObject()
        {
            ObjectId = new ObjectId(this);
        }

        public ObjectId ObjectId { get; private set; }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public class Database : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public class Transaction : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            if (IsDisposed)
                throw new ObjectDisposedException("Transaction");
            if (id.IsNull)
                throw new ArgumentException("The object id is null.", "id");
            return id.Object;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public class Entity : DBObject
    {
    }

    public class MText : Entity
    {
        public string Contents { get; set; } = "";
        public Point3d Location { get; set; }
        public double TextHeight { get; set; }
        public double Rotation { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
    }

    public class DBText : Entity
    {
        public string TextString { get; set; } = "";
        public Point3d Position { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
    }

    public class AttributeReference : DBText
    {
        public bool Invisible { get; set; }

        /// <summary>
        /// The multiline form of a multiline attribute; null for a single-line one.
        /// </summary>
        public MText MTextAttribute { get; set; }

        public bool IsMTextAttribute { get { return MTextAttribute != null; } }
    }

    public class Vertex2d : Entity
    {
        public Point3d Position { get; set; }
        public double Bulge { get; set; }
    }

    /// <summary>
    /// A 2D polyline; enumerating it gives the ids of its vertices in order.
    /// </summary>
    public class Polyline2d : Entity, IEnumerable
    {
        private readonly List<Vertex2d> m_vertices = new List<Vertex2d>();

        public ObjectId AppendVertex(Vertex2d vertex)
        {
            m_vertices.Add(vertex);
            return vertex.ObjectId;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (Vertex2d vertex in m_vertices)
                yield return vertex.ObjectId;
        }
    }

    // Held by the module only through GC handles.
    public class Spline : Entity { }
    public class Polyline : Entity { }
    public class Line : Entity { }
    public class Arc : Entity { }
    public class Circle : Entity { }
    public class Solid : Entity { }
    public class DBPoint : Entity { }
    public class LayerTable : DBObject { }
    public class LayerTableRecord : DBObject { }
    public class BlockTable : DBObject { }
    public class BlockTableRecord : DBObject { }
    public class UcsTable : DBObject { }
    public class UcsTableRecord : DBObject { }
    public class TextStyleTable : DBObject { }
    public class TextStyleTableRecord : DBObject { }
    public class LinetypeTable : DBObject { }
    public class LinetypeTableRecord : DBObject { }
    public class BulgeVertex { }
    public class BulgeVertexCollection { }
    public class HatchLoop { }
    public class DBObjectReferenceCollection { }

    /// <summary>
    /// The services that the hosting application gives the runtime: finding support files and
    /// fonts. RuntimeSystem.Initialize makes a host the current one.
    /// </summary>
    public abstract class HostApplicationServices
    {
        public static HostApplicationServices Current { get; internal set; }

        public abstract string FindFile(string fileName, Database database, FindFileHint hint);

        public abstract string GetRemoteFile(Uri url, bool ignoreCache);

        public abstract string AlternateFontName { get; }
    }
}
