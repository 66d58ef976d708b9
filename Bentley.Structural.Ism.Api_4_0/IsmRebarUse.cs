namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// What a rebar is used for.
    /// </summary>
    public enum IsmRebarUse
    {
        Main = 1,
    }
}
