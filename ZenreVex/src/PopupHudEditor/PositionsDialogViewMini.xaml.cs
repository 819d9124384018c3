using ZenreVex.PopupHudEditor;

namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Interaction logic for PositionsDialogViewMini.xaml
	/// </summary>
	public partial class PositionsDialogViewMini
	{
		public PositionsDialogViewMini()
		{
			InitializeComponent();
		}
	}
}
