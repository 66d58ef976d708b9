namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// The unit system in which values are shown to the user (see IIsmApi.SetUserUnits).
    /// </summary>
    public enum IsmUserUnits
    {
        IsmUserUnitsOffice = 1,
        IsmUserUnitsMetricDecimal = 2,
        IsmUserUnitsSI = 3,
    }
}
