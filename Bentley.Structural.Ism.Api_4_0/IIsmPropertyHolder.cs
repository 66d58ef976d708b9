namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Anything that holds named properties, which can be set by name.
    /// </summary>
    public interface IIsmPropertyHolder
    {
        /// <summary>
        /// Sets the named property (see IsmPropName) to the given value.
        /// </summary>
        void SetProperty(string propertyName, object value);
    }
}
