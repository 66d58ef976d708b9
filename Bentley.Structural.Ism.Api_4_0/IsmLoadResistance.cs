namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// How a member resists loads. Each kind is one value; the other spellings are aliases of it.
    /// </summary>
    public enum IsmLoadResistance
    {
        Dimension = 1,
        Area = 2,
        HorizontalBracing = 3,
        VerticalBracing = 4,

        IsmLoadResistanceDimension = Dimension,
        IsmLoadResistanceArea = Area,
    }
}
