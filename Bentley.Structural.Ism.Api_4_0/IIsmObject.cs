namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Any object of a model. An object removed from its model has a null Model.
    /// </summary>
    public interface IIsmObject : IIsmPropertyHolder
    {
        string Id { get; }

        /// <summary>
        /// A short form of Id for display.
        /// </summary>
        string ShortId { get; }

        string Name { get; set; }

        /// <summary>
        /// The code of the object's kind.
        /// </summary>
        IsmObjectType IsmType { get; }

        IIsmModel Model { get; }

        /// <summary>
        /// Names of the properties that have a value.
        /// </summary>
        System.Collections.Generic.IEnumerable<string> DefinedProperties();

        IIsmPropertyInfo GetPropertyInfo(string propertyName);

        /// <summary>
        /// Removes the value of the named property.
        /// </summary>
        void ClearProperty(string propertyName);

        /// <summary>
        /// Copies the named property from the shadow object, the same object as last read from the repository.
        /// </summary>
        void CopyShadowProperty(string propertyName);

        /// <summary>
        /// Removes the object, and the objects that depend on it, from its model.
        /// </summary>
        void RemoveFromModel();
    }
}
