/*
 * File formats, where Bin is the only member, with value 0.
 */
namespace VELROLIN
{
	public enum FileFormat
	{
		Bin
	}
}
