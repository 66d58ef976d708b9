/*
 * Declares one straight line of a Cartesian grid, flagged as R or S, with a nullable coordinate,
 * settable extents, read-only effective extents and its 3D segment.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
    public interface IIsmCartesianGridLine : IIsmGridLine
    {
        double? Coordinate { get; set; }

        bool CopyShadowId(double tolerance);

        IIsmCartesianGrid Grid { get; }

        bool IsRGridLine { get; }

        bool IsSGridLine { get; }

        IIsmLineSegment3D Line { get; }

        double? EffectiveMaximumExtent { get; }

        double? EffectiveMinimumExtent { get; }

        double? MaximumExtent { get; set; }

        double? MinimumExtent { get; set; }

    }
}
