/*
 * Analog input sample modes with explicit values, so member order does not set their numbers.
 */
namespace VELROLIN
{
	public enum AIMode
	{
		Single = 2,
		Finite = 0,
		Continuous = 1,
		Record = 3
	}
}
