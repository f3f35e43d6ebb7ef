/*
 * Counter input measurement kinds, numbered 0 to 5 by declaration order.
 */
namespace VELROLIN
{
	public enum CIType
	{
		EdgeCounting,
		Period,
		Frequency,
		Pulse,
		TwoEdgeSeparation,
		QuadEncoder
	}
}
