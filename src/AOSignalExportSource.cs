namespace VELROLIN
{
	/// <summary>
	/// StartTrigger is 0 and SampleClock is 1 by declaration order.
	/// </summary>
	public enum AOSignalExportSource
	{
		StartTrigger,
		SampleClock
	}
}
