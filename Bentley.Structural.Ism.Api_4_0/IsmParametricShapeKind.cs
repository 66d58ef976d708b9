namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Shape kind of a parametric section.
    /// </summary>
    public enum IsmParametricShapeKind
    {
        Rectangle = 1,
        Circle = 2,
    }
}
