/*
 * Counter output idle level with explicit values: LowLevel is 0 and HighLevel is 1.
 */
namespace VELROLIN
{
	public enum COIdleState
	{
		HighLevel = 1,
		LowLevel = 0
	}
}
