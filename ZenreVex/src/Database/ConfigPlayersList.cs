using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Database
{
    /// <summary>
    /// Settings of the players list: whether it is expanded, the mode last chosen and the filters
    /// of both modes. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigPlayersList : global::Common.SingleFileObject<ConfigPlayersList>
    {
        private static ConfigPlayersList config;

        public static ConfigPlayersList I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigPlayersList().Load());
            }
        }

        [ProtoMember(1)]
        public bool IsExpanded;

        /// <summary>
        /// The mode the user chose last: true for cash, false for tournaments, null while he has
        /// not chosen.
        /// </summary>
        [ProtoMember(2)]
        public bool? IsCashSelected;

        [ProtoMember(3)]
        public PlayersCashFilter PlayersCashFilter = new PlayersCashFilter();

        [ProtoMember(4)]
        public PlayersTournametnsFilter PlayersTournamentsFilter = new PlayersTournametnsFilter();
    }
}
