/*
 * Ranks a match against a lowercased query: 0 when the lowercased text starts with it, 1 when it
 * contains it, 2 when every word of a multiword query appears, and int.MaxValue for no hit.
 */
using System;
using System.Linq;
using Common;

namespace ZenreVex.Common.SearchDialog
{
	public class SearchHitPolicyWordByWord : ISearchHitPolicy
	{
		public int GetHitSearchedTextPriority(string text, string searchedText)
		{
			string t;
			t = text.ToLower();
			if (t.Contains(searchedText))
			{
				if (t.StartsWith(searchedText))
					return 0;
				return 1;
			}

			// The word split is cached and redone only when the query changes; for example, "red
			// room" against "Room Red" gives 2.
			if (_searchedText != searchedText)
			{
				_searchedText = searchedText;
				_searchedTextSplit = _searchedText.Split(new[] { ' ' }).NotEqual("").ToArray();
			}

			if (_searchedTextSplit.Length > 1)
			{
				if (_searchedTextSplit.All((x) => t.Contains(x)))
					return 2;
			}

			return int.MaxValue;
		}

		private string _searchedText;
		private string[] _searchedTextSplit;
	}
}
