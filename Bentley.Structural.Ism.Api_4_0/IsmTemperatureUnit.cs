namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Temperature units of the api (see IIsmApi.SetApiUnits). Each unit is one value; the other spellings are
    /// aliases of it.
    /// </summary>
    public enum IsmTemperatureUnit
    {
        Centigrade = 1,
        Kelvin = 2,

        CentigradeCelsius = Centigrade,
        CELSIUS = Centigrade,
        IsmTemperatureUnitKelvin = Kelvin,
    }
}
