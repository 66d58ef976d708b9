namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A fixed parametric section that can be written: each setter matches the getter of the same shape kind.
    /// </summary>
    public interface IIsmParametricSection : IIsmFixedParametricSection
    {
        void SetSolidRectangleDimensions(double height, double width);

        void SetSolidCircleDimensions(double diameter);
    }
}
