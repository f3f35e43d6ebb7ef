/*
 * Analog output start trigger kinds, numbered 0 to 2 by declaration order.
 */
namespace VELROLIN
{
	public enum AOTriggerType
	{
		Immediate,
		Digital,
		Soft
	}
}
