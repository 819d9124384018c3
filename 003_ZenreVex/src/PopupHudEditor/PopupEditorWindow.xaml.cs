namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// The HUD and popup editor window; its DataContext is the PopupViewModel of the profile being
	/// edited, shown through the ContentControl.
	/// </summary>
	public partial class PopupEditorWindow
	{
		public PopupEditorWindow()
		{
			InitializeComponent();
		}
	}
}
