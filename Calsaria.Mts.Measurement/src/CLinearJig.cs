namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Base of the jigs that move a device along a line (the height test bench jig is one).
    /// </summary>
    public abstract class CLinearJig
    {
    }
}
