using System.Windows;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// The middle point of a rectangle, where the replayer's chips start from and go to.
	/// </summary>
	public static class RectExtensions
	{
		extension(Rect rect)
		{
			public Point Center => new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}
	}
}
