using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// Prism event that passes the item just opened in the editor's pool of open items.
	/// </summary>
	public class SelectedItemChangedInItemsPool<T> : CompositePresentationEvent<T> { }
}
