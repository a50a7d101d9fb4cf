/*
 * Holds a mutable set of stepping parameters: step count, step distance, step density and a
 * margin, plus a free Tag object. The defaults are 1 step, distance 0.1, density 1 and a margin of
 * zeros.
 */
using Calsaria;

namespace Calsaria.Mts.Measurement
{
  public class CDirectionProposal
  {
    private object objTag = null;
    private short shtStepCount = 1;
    private double dblStepDistance = 0.1;
    private byte bytStepDensity = 1;
    private CMargin margin = new CMargin(0, 0, 0, 0);

    public CDirectionProposal() {}
    public CDirectionProposal(short shtStepCount, double dblStepDistance, byte bytStepDensity, CMargin margin)
    {
      this.shtStepCount = shtStepCount;
      this.dblStepDistance = dblStepDistance;
      this.bytStepDensity = bytStepDensity;
      this.margin = margin;
      this.objTag = null;
    }
    public short StepCount
    {
      get { return shtStepCount; }
      set { shtStepCount = value; }
    }

    public double StepDistance
    {
      get { return dblStepDistance; }
      set { dblStepDistance = value; }
    }

    public byte StepDensity
    {
      get { return bytStepDensity; }
      set { bytStepDensity = value; }
    }

    public CMargin Margin
    {
      get { return margin; }
      set { margin = value; }
    }

    /// <summary>
    /// Tag is not read by this class. It carries any caller data and starts as null with both
    /// constructors.
    /// </summary>
    public object Tag
    {
      get { return objTag; }
      set { objTag = value; }
    }
  }
}
