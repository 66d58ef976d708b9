namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Mass units of the api (see IIsmApi.SetApiUnits). Each unit is one value; the other spellings are aliases of it.
    /// </summary>
    public enum IsmMassUnit
    {
        Kilogram = 1,
        Pound = 2,

        IsmMassUnitKilograms = Kilogram,
        KILOGRAM = Kilogram,
        LBS = Pound,
    }
}
