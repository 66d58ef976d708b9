namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Describes one property of an object type.
    /// </summary>
    public interface IIsmPropertyInfo
    {
        /// <summary>
        /// A clearable property can be removed from an object, as model filters do.
        /// </summary>
        bool IsClearable { get; }
    }
}
