/*
 * Analog output modes with explicit values, so reordering the members keeps their numbers.
 */
namespace VELROLIN
{
	public enum AOMode
	{
		Single = 3,
		Finite = 0,
		ContinuousNoWrapping = 2,
		ContinuousWrapping = 1
	}
}
