namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// The HUD and popup editor window; its DataContext is the EditorViewModel of the profile being
	/// edited, whose popup the ContentControl shows.
	/// </summary>
	public partial class PopupEditorWindow
	{
		public PopupEditorWindow()
		{
			InitializeComponent();
		}
	}
}
