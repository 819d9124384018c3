namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Interaction logic for EditorPropertiesView.xaml
	/// </summary>
	public partial class EditorPropertiesView
	{
		public EditorPropertiesView()
		{
			InitializeComponent();
		}
	}
}
