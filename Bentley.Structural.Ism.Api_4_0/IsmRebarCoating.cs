namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Coating of rebar.
    /// </summary>
    public enum IsmRebarCoating
    {
    }
}
