namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// What a feature subtraction is used for.
    /// </summary>
    public enum IsmFeatureSubtractionUse
    {
    }
}
