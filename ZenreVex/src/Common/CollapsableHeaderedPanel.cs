using System.Windows.Controls;

namespace ZenreVex.Common
{
	/// <summary>
	/// A side panel with a header above its content; the filter editor's action details sit in
	/// one, its width set by dragging the thumb beside it.
	/// </summary>
	public class CollapsableHeaderedPanel : HeaderedContentControl
	{
	}
}
