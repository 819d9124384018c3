/*
 * Code-behind for a WPF user control; its constructor only loads the control's markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo;
using ZenreVex.Common.UndoRedo.Sujan;

namespace ZenreVex.FilterEditor
{
	public partial class AvailableFilterGroupsView : UserControl
	{
		public AvailableFilterGroupsView()
		{
			InitializeComponent();
		}
	}
}
