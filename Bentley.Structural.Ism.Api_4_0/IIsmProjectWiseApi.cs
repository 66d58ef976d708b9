namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Access to documents kept under document management.
    /// </summary>
    public interface IIsmProjectWiseApi
    {
    }
}
