namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A zone of shear studs on a composite beam.
    /// </summary>
    public interface IIsmShearStudZone
    {
    }
}
