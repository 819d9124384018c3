/*
 * Holds the search box state for binding and turns edits of the searched text into notifications.
 * It tells the observer when a search starts or ends. While searching, it forwards each changed
 * text to the observer and to SearchTextChanged subscribers.
 */
using System;

namespace ZenreVex.Common.SearchDialog
{
	public class SearchBoxViewModel : global::Common.ObservableObject
	{
		private readonly ISearchBoxObserver _observer;
		private Action<string> _onTextChanged;
		private string _watermark;
		private bool _isSearching;
		private string _searchedText;

		public SearchBoxViewModel(ISearchBoxObserver observer)
		{
			_observer = observer;
		}

		public event Action<string> SearchTextChanged
		{
			add => _onTextChanged += value;
			remove => _onTextChanged -= value;
		}

		public string Watermark
		{
			get => _watermark;
			set
			{
				_watermark = value;
				RaisePropertyChanged(nameof(Watermark));
			}
		}

		public bool IsSearching
		{
			get => _isSearching;
			set
			{
				_isSearching = value;
				RaisePropertyChanged(nameof(IsSearching));
			}
		}

		public string SearchedText
		{
			get => _searchedText;
			set
			{
				// A search starts when the text goes from blank to non-blank and ends on the
				// reverse. OnSearchStarted sets IsSearching before the change check below, so the
				// first typed text is forwarded. Clearing the box ends the search first, so the
				// blank text is not forwarded.
				if (string.IsNullOrWhiteSpace(_searchedText) && !string.IsNullOrWhiteSpace(value))
					OnSearchStarted();
				else if (!string.IsNullOrWhiteSpace(_searchedText) && string.IsNullOrWhiteSpace(value))
					OnSearchCompleted();

				if (_searchedText != value)
					OnSearchedTextChanged(value);

				_searchedText = value;
				RaisePropertyChanged(nameof(SearchedText));
			}
		}

		private void OnSearchStarted()
		{
			_observer.OnSearchStarted();
			IsSearching = true;
		}

		private void OnSearchCompleted()
		{
			_observer.OnSearchCompleted();
			IsSearching = false;
		}

		private void OnSearchedTextChanged(string searchedText)
		{
			if (IsSearching)
			{
				_observer.OnSearchedTextChanged(searchedText);
				_onTextChanged?.Invoke(searchedText);
			}
		}
	}
}
