using System.Collections.Generic;

namespace ZenreVex.Common.SearchDialog
{
	/// <summary>
	/// Gives a SearchController the items to search.
	/// </summary>
	public interface ISearchableItemsProvider
	{
		IEnumerable<ISearchableItem> GetSearchableItems();
	}
}
