namespace Calsaria.Mts
{
	/// <summary>
	/// Messages that a second start of the program sends through the named pipe to the one
	/// already running.
	/// </summary>
	public enum enmPipeMessage
	{
		pmSetWindowStateNormal
	}
}
