namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A steel deck profile.
    /// </summary>
    public interface IIsmSteelDeck
    {
    }
}
