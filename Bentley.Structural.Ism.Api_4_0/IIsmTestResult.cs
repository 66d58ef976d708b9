namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// The result of a regression test comparison.
    /// </summary>
    public interface IIsmTestResult
    {
    }
}
