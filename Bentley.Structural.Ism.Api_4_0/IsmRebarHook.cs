namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Hook at the end of a rebar; the application compares hooks by number (Module1.IsRebarHookTypeMismatch).
    /// </summary>
    public enum IsmRebarHook
    {
        IsmRebarHookStandard135 = 20,
    }
}
