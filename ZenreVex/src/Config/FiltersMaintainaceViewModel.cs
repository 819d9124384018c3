using Common;

namespace ZenreVex.Config
{
	/// <summary>
	/// The filters part of the maintenance settings section.
	/// </summary>
	public class FiltersMaintainaceViewModel : ObservableObject
	{
	}
}
