/*
 * Analog output digital trigger conditions: two edges, then two levels, numbered 0 to 3.
 */
namespace VELROLIN
{
	public enum AODigitalTriggerEdge
	{
		Rising,
		Falling,
		HighLevel,
		LowLevel
	}
}
