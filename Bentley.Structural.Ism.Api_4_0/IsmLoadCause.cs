namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// The cause of the loads of a load case. The application maps its load types to causes by number
    /// (Module1.MapLoadingType), so values not named here are kept as they are.
    /// </summary>
    public enum IsmLoadCause
    {
        Undefined = 0,
        Dead = 100,
        Fixed = 110,
        Balance = 1500,
    }
}
