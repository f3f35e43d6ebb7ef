/*
 * Analog input start trigger kinds, numbered 0 to 2 by declaration order.
 */
namespace VELROLIN
{
	public enum AITriggerType
	{
		Immediate,
		Digital,
		Soft
	}
}
