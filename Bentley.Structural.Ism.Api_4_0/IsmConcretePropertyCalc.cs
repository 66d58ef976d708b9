namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// How a concrete property is found.
    /// </summary>
    public enum IsmConcretePropertyCalc
    {
        UserDefined = 1,
    }
}
