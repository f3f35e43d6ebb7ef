/*
 * Idle level with explicit values: LowLevel is 0 and HighLevel is 1.
 */
namespace VELROLIN
{
	public enum EdgeCntOunEvtIdleState
	{
		LowLevel = 0,
		HighLevel = 1
	}
}
