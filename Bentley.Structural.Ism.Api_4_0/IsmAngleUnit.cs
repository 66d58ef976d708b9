namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Angle units of the api (see IIsmApi.SetApiUnits). Each unit is one value; the other spellings are aliases of it.
    /// </summary>
    public enum IsmAngleUnit
    {
        Degree = 1,
        Radian = 2,

        IsmAngleUnitDegrees = Degree,
        RADIAN = Radian,
    }
}
