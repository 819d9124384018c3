/*
 * Debounces search box text, then ranks every provided item with the hit policy and flags at most
 * MaxResultsCount hits. It then marks the folders that contain hits and publishes the hit list
 * through SearchResultsUpdated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace ZenreVex.Common.SearchDialog
{
	public class SearchController : ISearchBoxObserver
	{
		public int MaxResultsCount { get; set; } = 50;

		public event Action<List<ISearchableItem>> SearchResultsUpdated;

		private string _searchedText;
		private readonly ISearchableItemsProvider _searchableItemsProvider;
		private readonly ISearchHitPolicy _searchHitPolicy;
		private readonly ISearchableFolder _rootFolder;

		public SearchController(ISearchableItemsProvider searchableItemsProvider, ISearchHitPolicy searchHitPolicy, ISearchableFolder rootFolder)
		{
			_searchableItemsProvider = searchableItemsProvider;
			_searchHitPolicy = searchHitPolicy;
			_rootFolder = rootFolder;
		}

		#region ISearchBoxObserver members

		public void OnSearchStarted()
		{
		}

		public void OnSearchCompleted()
		{
		}

		public void OnSearchedTextChanged(string searchedText)
		{
			searchedText = searchedText.ToLower();
			_searchedText = searchedText;

			// Each change starts its own 500 ms timer. On tick, the search runs only if no later
			// text has replaced _searchedText, so typing fast runs a single search for the last
			// text.
			var timer = new DispatcherTimer
			{
				Interval = TimeSpan.FromMilliseconds(500),
			};
			timer.Start();

			timer.Tick += (_, __) =>
			{
				timer.IsEnabled = false;

				if (searchedText == _searchedText)
				{
					var index = 0;
					var found = new List<ISearchableItem>();
					foreach (var item in _searchableItemsProvider.GetSearchableItems())
					{
						int priority;
						// Once MaxResultsCount hits are found, the remaining items are marked as
						// misses with int.MaxValue priority; with the default of 50, a 51st match
						// is neither flagged nor returned.
						if (index < MaxResultsCount)
						{
							priority = _searchHitPolicy.GetHitSearchedTextPriority(item.SearchableText, searchedText);
							item.HitsSearchCriteria = priority != int.MaxValue;
						}
						else
						{
							item.HitsSearchCriteria = false;
							priority = int.MaxValue;
						}

						item.SearchPriority = priority;
						if (item.HitsSearchCriteria)
						{
							index++;
							found.Add(item);
						}
					}

					if (_rootFolder != null)
						SetHasSearchHitedItems(_rootFolder);
					SearchResultsUpdated?.Invoke(found);
				}
			};

			// A folder is marked as having hits when any descendant folder or any direct item
			// hits. Every child folder is visited without short-circuiting, so each flag gets
			// refreshed.
			bool SetHasSearchHitedItems(ISearchableFolder folder)
			{
				var result = false;
				foreach (var childFolder in folder.GetChildSearhableFolders())
				{
					if (SetHasSearchHitedItems(childFolder))
						result = true;
				}

				folder.HasSearchHitedItems = result || folder.GetChildSearchableItems().Any(x => x.HitsSearchCriteria);
				return folder.HasSearchHitedItems;
			}
		}
		#endregion ISearchBoxObserver members
	}
}
