/*
 * A saved user offset for one HUD element, keyed by room, game type, table size, seat and element
 * Guid. Hits tests whether the offset applies to a lookup described by HudDeltaParams.
 */
using System.Windows;
using ZenreVex.Config;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public class HudUserDelta
    {
        public Rooms Room;
        public GameType GameType;
        public int TableSize;
        public int SeatNmb;
        public Point Delta;

        public System.Guid ElementGuid;

        public bool IsReplayer;

        /// <summary>
        /// All key fields must match. The replayer flag is then handled by the synchronize setting.
        /// </summary>
        public bool Hits(HudDeltaParams pars)
        {
            bool rv;

            // With synchronization on, pars.IsReplayer is ignored and only deltas saved for real
            // games match. A replayer lookup therefore picks up real-table offsets. With it off,
            // the replayer flag must match as well.
            if (ConfigReplayer.I.SynscronizeHUDWithRealGame)
                rv = Room == pars.Room &&
                 TableSize == pars.TableSize &&
                 GameType.Equals(pars.GameType) &&
                 SeatNmb == pars.SeatNmb &&
                 ElementGuid.Equals(pars.ElementGuid) && !IsReplayer;
            else
                rv = Room == pars.Room &&
                      TableSize == pars.TableSize &&
                      GameType.Equals(pars.GameType) &&
                      SeatNmb == pars.SeatNmb &&
                      ElementGuid.Equals(pars.ElementGuid) && IsReplayer == pars.IsReplayer;

            return rv;
        }
    }

    /// <summary>
    /// Value-type lookup key that mirrors the fields HudUserDelta.Hits compares.
    /// </summary>
    public struct HudDeltaParams
    {
        public Rooms Room;
        public int TableSize;
        public GameType GameType;
        public int SeatNmb;

        public System.Guid ElementGuid;

        public bool IsReplayer;

        public HudDeltaParams(Rooms room, int tableSize, GameType gameType, int seatNmb, System.Guid elementGuid, bool isReplayer)
        {
            Room = room;
            TableSize = tableSize;
            GameType = gameType;
            SeatNmb = seatNmb;
            ElementGuid = elementGuid;
            IsReplayer = isReplayer;
        }
    }
}
