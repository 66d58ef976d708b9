using System.Linq;
using System.Collections.Generic;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Concept
{
  public class PerpendicularRebarCluster
  {
    /// <summary>
    /// The base bar is always the first entry of Rebars.
    /// </summary>
    public PerpendicularRebarCluster(IIsmPerpendicularRebar baseRebar)
    {
      BaseRebar = baseRebar;
      Rebars = new List<IIsmObject>();
      Rebars.Add(baseRebar);
    }
    public IIsmPerpendicularRebar BaseRebar { get; private set; }
    public IList<IIsmObject> Rebars { get; private set; }          // While this collection comprises IsmObjects, it is known that they are all either IIsmOverallPerpendicularCurvedRebar or IIsmStraightPerpendicularRebar, and both derived from IIsmPerpendicularRebar

    /// <summary>
    /// Only straight bars can be added after the base, and duplicates are not checked.
    /// </summary>
    public void Add(IIsmStraightPerpendicularRebar rebar)
    {
      Rebars.Add(rebar);
    }

    public bool BaseIsStraight()
    {
        // Compares the IsmType code rather than testing the interface type.
        return BaseRebar.IsmType == IsmObjectType.LinearConfinementRebarLayer /*IsmStraightPerpendicularRebar*/;
    }
    public bool BaseIsRectangularOrOpenU()
    {
      return (BaseRebar.IsmType == IsmObjectType.ContinuousRegionBarMatLayer /*IsmRectangularLink*/
        || (BaseRebar.IsmType == IsmObjectType.BarMatLayer /*IsmOpenULink*/));
    }


  }
}
