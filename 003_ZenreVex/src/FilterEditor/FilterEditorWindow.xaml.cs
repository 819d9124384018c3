namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// The filter editor window; its DataContext is the FilterViewModel of the filter being edited.
	/// </summary>
	public partial class FilterEditorWindow
	{
		public FilterEditorWindow()
		{
			InitializeComponent();
		}
	}
}
