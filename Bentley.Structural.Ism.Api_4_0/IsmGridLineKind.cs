namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Kind of a grid line.
    /// </summary>
    public enum IsmGridLineKind
    {
    }
}
