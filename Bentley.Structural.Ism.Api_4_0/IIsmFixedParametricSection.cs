/*
 * Reports a constant section's parametric shape kind and, through one getter per shape family,
 * that shape's dimensions. Each getter hands back its values through out parameters. C# requires
 * the implementation to assign these before any normal return, so callers can pass uninitialized
 * locals. ParametricShapeKind returns a nullable enum, so a caller must handle null before
 * branching on it to choose a getter.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmFixedParametricSection : IIsmConstantSection, IIsmSection, 
        IIsmObject, IIsmPropertyHolder {
        /// <summary>
        /// Unlike most members in these interfaces, this is a method rather than a property. A null
        /// result names no shape family whose getter could be chosen.
        /// </summary>
        System.Nullable<Bentley.Structural.Ism.Api_4_0.IsmParametricShapeKind> ParametricShapeKind(
            );
        void GetBentPlateDimensions(
            out double width, 
            out double thickness, 
            out double angle, 
            out double radius);
        void GetRoundedCDimensions(
            out double depth, 
            out double width, 
            out double thickness, 
            out double cornerRadius);
        void GetRoundedLippedCDimensions(
            out double depth, 
            out double width, 
            out double lipLength, 
            out double thickness, 
            out double cornerRadius);
        void GetRoundedLippedZDimensions(
            out double depth, 
            out double flangeWidth, 
            out double lipLength, 
            out double thickness, 
            out double cornerRadius);
        void GetRoundedHollowRectangleDimensions(
            out double depth, 
            out double width, 
            out double thickness, 
            out double cornerRadius);
        void GetRoundedZDimensions(
            out double depth, 
            out double flangeWidth, 
            out double thickness, 
            out double cornerRadius);
        /// <summary>
        /// The I, T and C getters share the same four outputs in the same order: depth,
        /// flangeThickness, flangeWidth, webThickness.
        /// </summary>
        void GetIShapeDimensions(
            out double depth, 
            out double flangeThickness, 
            out double flangeWidth, 
            out double webThickness);
        void GetTShapeDimensions(
            out double depth, 
            out double flangeThickness, 
            out double flangeWidth, 
            out double webThickness);
        /// <summary>
        /// Tapered form of GetTShapeDimensions: the single webThickness becomes separate top and
        /// bottom values, and the other three outputs keep their order.
        /// </summary>
        void GetTShapeDimensionsTapered(
            out double depth, 
            out double flangeThickness, 
            out double flangeWidth, 
            out double webThicknessTop, 
            out double webThicknessBottom);
        void GetDoubleTShapeDimensions(
            out double depth, 
            out double flangeThickness, 
            out double flangeWidth, 
            out double span, 
            out double webThickness);
        /// <summary>
        /// Follows the tapered T pattern: span stays fourth, and the web thickness splits into top
        /// and then bottom.
        /// </summary>
        void GetDoubleTShapeDimensionsTapered(
            out double depth, 
            out double flangeThickness, 
            out double flangeWidth, 
            out double span, 
            out double webThicknessTop, 
            out double webThicknessBottom);
        void GetLShapeDimensions(
            out double depth, 
            out double width, 
            out double thickness);
        /// <summary>
        /// GetLShapeDimensions reports depth and width separately; this getter instead gives one
        /// leg length along with the thickness.
        /// </summary>
        void GetSchifflerizedLDimensions(
            out double legLength, 
            out double thickness);
        void GetDoubleLShapeDimensions(
            out double depth, 
            out double width, 
            out double thickness, 
            out double spacing);
        void GetCShapeDimensions(
            out double depth, 
            out double flangeThickness, 
            out double flangeWidth, 
            out double webThickness);
        /// <summary>
        /// Each hollow getter adds a thickness to its solid counterpart's outputs. The hollow
        /// circle gives outer diameter and thickness where the solid circle gives only diameter,
        /// and the hollow rectangle adds thickness to height and width.
        /// </summary>
        void GetHollowCircleDimensions(
            out double outerDiameter, 
            out double thickness);
        void GetSolidCircleDimensions(
            out double diameter);
        void GetHollowRectangleDimensions(
            out double height, 
            out double width, 
            out double thickness);
        void GetSolidRectangleDimensions(
            out double height, 
            out double width);
}
}
