/*
 * Counting direction, where Up is 0 and Down is 1 by declaration order.
 */
namespace VELROLIN
{
	public enum CountDirection
	{
		Up,
		Down
	}
}
