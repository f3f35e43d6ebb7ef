namespace VELROLIN
{
	/// <summary>
	/// StartTrigger is 0 and SampleClock is 1 from declaration order, so new members belong at the
	/// end.
	/// </summary>
	public enum AISignalExportSource
	{
		StartTrigger,
		SampleClock
	}
}
