namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Force units of the api (see IIsmApi.SetApiUnits); Kilogram is the kilogram-force. Each unit is one value; the
    /// other spellings are aliases of it.
    /// </summary>
    public enum IsmForceUnit
    {
        Newton = 1,
        Kilogram = 2,
        Pound = 3,

        IsmForceUnitNewtons = Newton,
        NEWTON = Newton,
        POUND = Pound,
    }
}
