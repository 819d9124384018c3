using System.Collections.Generic;
using System.Collections.Specialized;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// One tab of the hands window: its title and its hands, read from the database one after
    /// another until all are shown.
    /// </summary>
    public class HandsTabViewModel
    {
        public HandsTabViewModel(string header, List<int> handIds, IPlayersProvider players)
        {
            Header = header;
            Hands = new DelayedLoadingHandsCollection(handIds, players);
            // The next load is queued, so it starts after the collection has counted the hand
            // just added.
            Hands.CollectionChanged += (sender, e) => DispatcherHelper.Invoke(Hands.LoadNextHandAsync);
            Hands.LoadNextHandAsync();
        }

        public string Header { get; }

        public DelayedLoadingHandsCollection Hands { get; }
    }
}
