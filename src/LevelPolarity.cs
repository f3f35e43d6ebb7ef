/*
 * Level choices: LowLevel is 0, HighLevel is 1, and None is 2.
 */
namespace VELROLIN
{
	public enum LevelPolarity
	{
		LowLevel,
		HighLevel,
		None
	}
}
