/*
 * This Equals takes three parameters, so it overloads object.Equals rather than overriding it.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmGeometric {
        bool Equals(
            Bentley.Structural.Ism.Api_4_0.IIsmGeometric other, 
            double proportionalTolerance, 
            double absoluteTolerance);
}
}
