namespace ZenreVex.Common.SearchDialog
{
	/// <summary>
	/// An item a SearchController tests against the searched text and marks with the result.
	/// </summary>
	public interface ISearchableItem
	{
		string SearchableText { get; }

		bool HitsSearchCriteria { get; set; }

		int SearchPriority { get; set; }
	}
}
