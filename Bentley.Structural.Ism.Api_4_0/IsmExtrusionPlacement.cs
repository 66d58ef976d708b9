namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Where an extrusion lies relative to its base shape.
    /// </summary>
    public enum IsmExtrusionPlacement
    {
    }
}
