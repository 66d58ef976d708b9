namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A named part of the structure that objects are assigned to.
    /// </summary>
    public interface IIsmSubStructure : IIsmObject
    {
        /// <summary>
        /// With includeDependents, an object also counts as assigned when the object it depends on is.
        /// </summary>
        bool IsObjectAssigned(IIsmObject ismObject, bool includeDependents);
    }
}
