/*
 * Single marker, value 0, used when building cells.
 */
namespace ZenreVex.Packages
{
	public enum CellBuildMarkers
	{
		AvoidSplitByPositions
	}
}
