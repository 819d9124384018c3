using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Sujan;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// Empty control class with no members of its own.
	/// </summary>
	public class BetSizingListView : UserControl
	{
	}
}
