using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    /// <summary>
    /// Replayer settings. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigReplayer : global::Common.SingleFileObject<ConfigReplayer>
    {
        private static ConfigReplayer config;

        public static ConfigReplayer I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigReplayer().Load());
            }
        }

        /// <summary>
        /// The HUD on the replayer takes the places the user gave the HUD items at the live
        /// tables, and moving an item on either moves it on both.
        /// </summary>
        [ProtoMember(1)]
        public bool SynscronizeHUDWithRealGame;

        [ProtoMember(2, IsRequired = true)]
        public bool ShowHerosCards = true;

        /// <summary>
        /// Opponents' cards the hand history gives are shown from the start, not only at showdown.
        /// </summary>
        [ProtoMember(3)]
        public bool ShowOpponentsCards;

        /// <summary>
        /// Pot, stacks and bets are shown in big blinds.
        /// </summary>
        [ProtoMember(4)]
        public bool ShowBbsInsteadOfAmounts;

        [ProtoMember(5, IsRequired = true)]
        public int AutoPlayActionIntervalMs = 1000;

        /// <summary>
        /// Width of the replayer's table the last time it was resized.
        /// </summary>
        [ProtoMember(6, IsRequired = true)]
        public double ReplayerWidth = 800;

        /// <summary>
        /// The skin (ReplayerProfile.RootDir) last chosen for each room.
        /// </summary>
        [ProtoMember(7)]
        public Dictionary<Rooms, string> ReplayersForRooms = new Dictionary<Rooms, string>();
    }
}
