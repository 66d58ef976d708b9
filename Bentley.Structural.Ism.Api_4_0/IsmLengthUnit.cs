namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Length units of the api (see IIsmApi.SetApiUnits). Each unit is one value; the other spellings are aliases of it.
    /// </summary>
    public enum IsmLengthUnit
    {
        Millimeter = 1,
        Centimeter = 2,
        Meter = 3,
        Foot = 4,

        IsmLengthUnitMeters = Meter,
        METER = Meter,
        FEET = Foot,
    }
}
