namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// How the loads of a load case are analysed.
    /// </summary>
    public enum IsmAnalysisKind
    {
        Factored = 1,
    }
}
