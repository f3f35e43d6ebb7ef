/*
 * Two completion choices, where Zero is 0 and Hold is 1.
 */
namespace VELROLIN
{
	public enum OutputCompleteState
	{
		Zero,
		Hold
	}
}
