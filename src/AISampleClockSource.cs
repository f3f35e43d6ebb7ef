/*
 * Analog input sample clock choice, where Internal is 0 and External is 1.
 */
namespace VELROLIN
{
	public enum AISampleClockSource
	{
		Internal,
		External
	}
}
