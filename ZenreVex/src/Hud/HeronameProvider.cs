using ZenreVex.Import;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    /// <summary>
    /// The hero's name in the room as the latest imported hand showed it.
    /// </summary>
    public class HeronameProvider : IHeronameProvider
    {
        private readonly Rooms _room;

        public HeronameProvider(Rooms room)
        {
            _room = room;
        }

        public string GetHeroname()
        {
            return ConfigHeronames.I.GetHeroname(_room);
        }
    }
}
