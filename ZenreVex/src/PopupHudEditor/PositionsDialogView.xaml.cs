using ZenreVex.PopupHudEditor;

namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Interaction logic for PositionsDialogView.xaml
	/// </summary>
	public partial class PositionsDialogView
	{
		public PositionsDialogView()
		{
			InitializeComponent();
		}
	}
}
