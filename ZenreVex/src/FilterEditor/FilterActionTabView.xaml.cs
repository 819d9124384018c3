using System.Windows.Controls;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// Логика взаимодействия для FilterActionTabView.xaml
	/// </summary>
	public partial class FilterActionTabView : UserControl
	{
		public FilterActionTabView()
		{
			InitializeComponent();
		}
	}
}
