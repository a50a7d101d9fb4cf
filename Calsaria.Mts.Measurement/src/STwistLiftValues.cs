/*
 * Holds a fixed pair of center heights, one for the longitudinal line and one for the twist line,
 * set only through the constructor and read through getters.
 */
using Calsaria;

namespace Calsaria.Mts.Measurement
{
  public struct STwistLiftValues
  {
    private double dblCenterHeightLongitudinalLine;
    private double dblCenterHeightTwistLine;

    public double CenterGeightLongitudinalLine
    {
      get { return dblCenterHeightLongitudinalLine; }
    }
    public double CenterHeightTwistLine
    {
      get { return dblCenterHeightTwistLine; }
    }

    /// <summary>
    /// A default instance of the struct has both heights at 0.
    /// </summary>
    public STwistLiftValues(double dblCenterHeightLongitudinalLine, double dblCenterHeightTwistLine)
    {
      this.dblCenterHeightLongitudinalLine = dblCenterHeightLongitudinalLine;
      this.dblCenterHeightTwistLine = dblCenterHeightTwistLine;
    }
  }
}
