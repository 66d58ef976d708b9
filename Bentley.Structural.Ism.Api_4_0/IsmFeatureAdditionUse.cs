namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// What a feature addition is used for.
    /// </summary>
    public enum IsmFeatureAdditionUse
    {
    }
}
