using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public static class HeronameProviderFactory
    {
        /// <summary>
        /// Builds a new provider on every call. Nothing is cached per room.
        /// </summary>
        public static IHeronameProvider GetHeronameProvider(Rooms room)
        {
            return new HeronameProvider(room);
        }
    }
}
