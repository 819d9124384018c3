using Common;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// One filter group in the list of groups.
	/// </summary>
	public class FilterGroupViewModel : ViewModelBase<FilterGroup>
	{
		public string Name => Model?.Name;
	}
}
