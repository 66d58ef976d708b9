// Stand-in for the drawing-database runtime: its graphics namespace. DwgHost imports the
// namespace but uses nothing in it; a namespace only exists through a type, hence this one.
namespace Autodesk.AutoCAD.GraphicsInterface
{
    internal static class NamespaceMarker { }
}
