using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    /// <summary>
    /// Player picker settings: the players picked last, most recent first, and the alias picked
    /// last. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigPlayerDialog : global::Common.SingleFileObject<ConfigPlayerDialog>
    {
        private const int LastSelectedPlayersMaxCount = 10;

        private static ConfigPlayerDialog config;

        public static ConfigPlayerDialog I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigPlayerDialog().Load());
            }
        }

        [ProtoMember(1)]
        public List<NicknameRoom> LastSelectedPlayers = new List<NicknameRoom>();

        /// <summary>
        /// Zero when a player, not an alias, was picked last.
        /// </summary>
        [ProtoMember(2)]
        public int LastSelectedAliasId;

        public void OnAliasSelected(int aliasId)
        {
            LastSelectedAliasId = aliasId;
        }

        /// <summary>
        /// Moves the player to the front of the recent list, dropping the oldest beyond ten.
        /// </summary>
        public void OnPlayerSelected(NicknameRoom player)
        {
            LastSelectedAliasId = 0;
            LastSelectedPlayers.Remove(player);
            LastSelectedPlayers.Insert(0, player);
            if (LastSelectedPlayers.Count > LastSelectedPlayersMaxCount)
                LastSelectedPlayers.RemoveRange(LastSelectedPlayersMaxCount, LastSelectedPlayers.Count - LastSelectedPlayersMaxCount);
        }
    }
}
