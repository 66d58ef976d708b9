namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// How large a change written to a repository is.
    /// </summary>
    public enum IsmChangeMagnitude
    {
    }
}
