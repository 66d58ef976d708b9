namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// An object that belongs to another object, such as a load to its load case or a rebar to its members.
    /// </summary>
    public interface IIsmSubObject : IIsmObject
    {
    }
}
