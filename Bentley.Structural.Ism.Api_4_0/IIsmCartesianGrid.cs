/*
 * Declares a grid of two families of straight lines, R and S. Each family is kept in a plain list
 * and an ordered list, has nullable coordinate bounds, and has a factory that adds a line by id.
 */
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{
    public interface IIsmCartesianGrid : IIsmGrid
    {
        /// <summary>
        /// Takes one tolerance and returns bool, the same shape as CopyShadowId on
        /// IIsmCartesianGridLine.
        /// </summary>
        bool CopyGridLineShadowIds(double tolerance);

        bool IsOrthogonal { get; }

        bool IsSkew { get; }

        double? MinimumRGridCoordinate { get; }

        double? MaximumRGridCoordinate { get; }

        double? MinimumSGridCoordinate { get; }

        double? MaximumSGridCoordinate { get; }

        IList<IIsmCartesianGridLine> RGridLines { get; }

        IList<IIsmCartesianGridLine> RGridLinesInOrder { get; }

        IList<IIsmCartesianGridLine> SGridLines { get; }

        IList<IIsmCartesianGridLine> SGridLinesInOrder { get; }

        IIsmCartesianGridLine AddRGridLine(string id);

        IIsmCartesianGridLine AddSGridLine(string id);

    }
}
