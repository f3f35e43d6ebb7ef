/*
 * Edges to act on, where Rising is 0, Falling is 1 and Any is 2.
 */
namespace VELROLIN
{
	public enum EdgeType
	{
		Rising,
		Falling,
		Any
	}
}
