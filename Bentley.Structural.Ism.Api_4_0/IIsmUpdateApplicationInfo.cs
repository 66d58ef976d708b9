namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// What an update of the application model did.
    /// </summary>
    public interface IIsmUpdateApplicationInfo
    {
    }
}
