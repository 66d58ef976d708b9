namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// The limit state that a value refers to.
    /// </summary>
    public enum IsmLimitState
    {
    }
}
