namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Direction of a support fixity.
    /// </summary>
    public enum IsmFixityDirection
    {
    }
}
