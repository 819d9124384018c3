using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using ProtoBuf;
using ProtoBuf.Meta;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Where the user moved the HUD items away from their places, per room, table size, game
    /// type, seat and item. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigHudDeltas : global::Common.SingleFileObject<ConfigHudDeltas>
    {
        private static ConfigHudDeltas config;

        public static ConfigHudDeltas I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigHudDeltas().Load());
            }
        }

        [ProtoMember(1)]
        public List<HudUserDelta> HudUserDeltas = new List<HudUserDelta>();

        /// <summary>
        /// HudUserDelta carries no proto attributes, so its members are mapped by name, as
        /// ModelModule maps Point.
        /// </summary>
        static ConfigHudDeltas()
        {
            ModelModule.LoadProtoMetadata();
            RuntimeTypeModel.Default.Add(typeof(HudUserDelta), false)
                .Add("Room", "GameType", "TableSize", "SeatNmb", "Delta", "ElementGuid", "IsReplayer");
        }

        /// <summary>
        /// The offset of the first delta that the parameters hit, as fractions of the table's width
        /// and height; none when no delta is hit.
        /// </summary>
        public Point GetDelta(HudDeltaParams pars)
        {
            return HudUserDeltas.FirstOrDefault(x => x.Hits(pars))?.Delta ?? new Point();
        }

        /// <summary>
        /// Adds the move, as fractions of the table's width and height, to the delta the
        /// parameters hit, or keeps it as a new one; the moved item saves when it is let go. With the replayer synchronized with
        /// the tables a move on the replayer is kept as a table's, the only kind then hit.
        /// </summary>
        public void AddDelta(HudDeltaParams pars, Point delta)
        {
            var userDelta = HudUserDeltas.FirstOrDefault(x => x.Hits(pars));
            if (userDelta == null)
                HudUserDeltas.Add(userDelta = new HudUserDelta
                {
                    Room = pars.Room,
                    GameType = pars.GameType,
                    TableSize = pars.TableSize,
                    SeatNmb = pars.SeatNmb,
                    ElementGuid = pars.ElementGuid,
                    IsReplayer = pars.IsReplayer && !ConfigReplayer.I.SynscronizeHUDWithRealGame
                });
            userDelta.Delta = new Point(userDelta.Delta.X + delta.X, userDelta.Delta.Y + delta.Y);
        }
    }
}
