using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Sujan;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// Shows the bet sizing options of a filter for editing.
	/// </summary>
	public partial class BetSizingListView : UserControl
	{
		public BetSizingListView()
		{
			InitializeComponent();
		}
	}
}
