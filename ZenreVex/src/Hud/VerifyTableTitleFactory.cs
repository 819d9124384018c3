using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public static class VerifyTableTitleFactory
    {
        /// <summary>
        /// Builds a new instance on every call. Nothing is cached per room.
        /// </summary>
        public static VerifyTableTitle GetVerifyTableTitle(Rooms room)
        {
            return new VerifyTableTitle(room);
        }
    }
}
