using System.Windows.Controls;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// The hand-strength expression of a filter: its cards, the operators between their items,
	/// and the commands that group, negate, ungroup and remove cards.
	/// </summary>
	public partial class HandStrengthExpressionPanelView : UserControl
	{
		public HandStrengthExpressionPanelView()
		{
			InitializeComponent();
		}
	}
}
