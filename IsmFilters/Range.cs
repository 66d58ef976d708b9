using System;
using System.Linq;

namespace Bentley.Structural.Concept
{
  // Concept classes represent programming concepts that may apply beyond the current task, and thus are generally not related to the Task class.
  //  The main virtue of this class is to ensure that if you create an interval from BOTH points, the lower point comes first.

  public class Range
  {
    protected double m_minVal;       // Minimum value in the range
    protected double m_maxVal;       // Maximum value in the range.

    /// <summary>
    /// Kept private so every instance comes from a constructor that sets both ends.
    /// </summary>
    private Range()
    {
    }

    /// <summary>
    /// Constructor that takes two points to anchor the range.  The argument order does not matter: The smaller argument becomes the MinVal value when returned.
    /// </summary>
    /// <param name="v1"></param>
    /// <param name="v2"></param>
    public Range(double v1, double v2)
    {
      // Ordering here keeps Min <= Max for every instance, so Contains, Inset and Union can assume
      // it; Range(5, 2) gives Min 2, Max 5.
      m_minVal = Math.Min(v1, v2);
      m_maxVal = Math.Max(v1, v2);
    }
    /// <summary>
    /// A single value gives a zero-width range that still contains that value.
    /// </summary>
    public Range(double v)
    {
      m_minVal = v;
      m_maxVal = v;
    }


    // ------------- Public Methods and Properties ---------------------


    public double Min { get { return m_minVal; } }
    public double Max { get { return m_maxVal; } }

    public double MidPoint { get { return (Min + Max) / 2; } }

    public bool Contains(double x)
    {
      if (m_minVal <= x && x <= m_maxVal)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Create a new interval inset by x units from each end. If this will make the interval negative, you get NIL. Else you get an interval with Min and Max values shifted x units.
    /// </summary>
    public Range Inset(double x)
    {
      // A negative x widens the range instead; Range(2, 8).Inset(3) gives [5, 5], Inset(4) gives
      // null.
      double newMin = m_minVal + x;
      double newMax = m_maxVal - x;
      // Equal ends are allowed, so an inset down to a single value still returns a range.
      if (newMin > newMax)
      {
        return null;
      }
      return new Range(newMin, newMax);
    }

    /// <summary>
    /// Null stands for an empty range here; if both arguments are null the result is null.
    /// </summary>
    public static Range Union(Range rA, Range rB)
    {
      if (rA == null)
      {
        return rB;
      }
      return rA.Union(rB);
    }

    /// <summary>
    /// Create a new Range that is the innermost range that wholely contains *this* range and the otherRange argument.
    /// </summary>
    public Range Union(Range other)
    {
      // Returns this instance rather than a copy when there is nothing to merge.
      if (other == null)
        return this;
      return new Range(Math.Min(this.Min, other.Min), Math.Max(this.Max, other.Max));
    }


  }
}
