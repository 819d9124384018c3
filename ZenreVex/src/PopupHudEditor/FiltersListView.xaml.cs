namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Interaction logic for FiltersListView.xaml
	/// </summary>
	public partial class FiltersListView
	{
		public FiltersListView()
		{
			InitializeComponent();
		}
	}
}
