namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// The test that the compressive strength of a concrete refers to.
    /// </summary>
    public enum IsmConcreteCompressiveStrengthTest
    {
        Cylinder = 1,
    }
}
