/*
 * Quadrature encoding kinds, where X2 is 0 and X4 is 1.
 */
namespace VELROLIN
{
	public enum QuadEncodingType
	{
		X2,
		X4
	}
}
