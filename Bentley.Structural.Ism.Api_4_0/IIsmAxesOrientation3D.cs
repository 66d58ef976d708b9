/*
 * Declares a 3D axis frame as three point-typed axis vectors, with vector conversion between
 * global and local frames and re-expression relative to a coordinate system.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
    public interface IIsmAxesOrientation3D : IIsmGeometric3D
    {
        IIsmPoint3D RAxis { get; }

        IIsmPoint3D SAxis { get; }

        IIsmPoint3D TAxis { get; }

        IIsmPoint3D ToLocalVector(IIsmPoint3D globalVector);

        IIsmPoint3D ToGlobalVector(IIsmPoint3D localVector);

        IIsmAxesOrientation3D InLocalCoordinates(IIsmCoordinateSystem3D coordinateSystem);

        IIsmAxesOrientation3D InGlobalCoordinates(IIsmCoordinateSystem3D coordinateSystem);

        /// <summary>
        /// Tolerance-taking overload, separate from the inherited object.Equals(object).
        /// </summary>
        bool Equals(IIsmAxesOrientation3D other, double vectorTolerance);
    }
}
