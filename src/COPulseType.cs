/*
 * Three ways to define counter output pulses, valued 0 to 2 in order.
 */
namespace VELROLIN
{
	public enum COPulseType
	{
		DutyCycleFrequency,
		HighLowTime,
		HighLowTick
	}
}
