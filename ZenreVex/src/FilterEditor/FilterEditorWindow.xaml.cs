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

		private void UndoClick(object sender, System.Windows.RoutedEventArgs e)
		{
			((FilterViewModel)DataContext).UndoExecute();
		}

		private void RedoClick(object sender, System.Windows.RoutedEventArgs e)
		{
			((FilterViewModel)DataContext).RedoExecute();
		}
	}
}
