using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;


namespace ZenreVex.DataView
{
  /// <summary>
  /// Hands are loaded one by one on demand; LoadedHandIndex is the index of the last hand loaded
  /// (-1 before the first) and each load fetches the id after it.
  /// </summary>
  public class DelayedLoadingHandsCollection : ThreadSafeObservableCollection<HandInTabsData>
  {
    /// <summary>
    /// Ids of all hands (results of the filtering)
    /// </summary>
    private readonly List<int> handIds;
    private readonly IPlayersProvider playersProvider;
    public int LoadedHandIndex { get; private set; }

    public DelayedLoadingHandsCollection(List<int> handsIds, IPlayersProvider players)
    {
      this.handIds = handsIds;
      this.playersProvider = players;
      LoadedHandIndex = -1;
    }

    public async void LoadNextHandAsync()
    {
      if (handIds.Count > LoadedHandIndex + 1)
      {
        int index = LoadedHandIndex + 1;
        LoadedHandIndex = index;
        // The database read runs off the UI thread; the rest of the method resumes on the caller's
        // context.
        var hand = await Task.Factory.StartNew(() => ConstructNextHand(index));
        // The hand is shown from the first known player in the same room who sat in it; if none
        // matches, player is null.
        var player = playersProvider.GetPlayers().FirstOrDefault(x => hand.Room == x.Room && hand.GetPlayer(x.Nickname) != null);
        if (player != null)
        {
          HandInTabsData data = new HandInTabsData(hand, player.Nickname);
          Add(data);
        }
        else
        {
          // No Add means no CollectionChanged to start the next load, so it is started here.
          LoadNextHandAsync();
        }
        // The index advanced before the read, so overlapping calls each take a different hand.
      }
    }

    private Hand ConstructNextHand(int index)
    {
      return HandsFromDatabaseProvider.GetHand(handIds[index]);
    }
  }
}
