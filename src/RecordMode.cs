/*
 * Record lengths, where Finite is 0 and Infinite is 1 by declaration order.
 */
namespace VELROLIN
{
	public enum RecordMode
	{
		Finite,
		Infinite
	}
}
