using System.Windows.Controls;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// The details of the action selected in the filter editor: who acts and how, positions,
	/// bet and stack sizes, hand options and stat ranges.
	/// </summary>
	public partial class ActionInFilterView : UserControl
	{
		public ActionInFilterView()
		{
			InitializeComponent();
		}
	}
}
