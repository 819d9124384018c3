using System.Collections.Generic;

namespace ZenreVex.Common.SearchDialog
{
	/// <summary>
	/// A folder of searchable items, marked when any item in it or below it hits the search.
	/// </summary>
	public interface ISearchableFolder
	{
		bool HasSearchHitedItems { get; set; }

		IEnumerable<ISearchableFolder> GetChildSearhableFolders();

		IEnumerable<ISearchableItem> GetChildSearchableItems();
	}
}
