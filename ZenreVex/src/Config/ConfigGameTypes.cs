using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    /// <summary>
    /// The game types the user keeps apart, each with the HUD and popup profile chosen for it.
    /// Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigGameTypes : global::Common.SingleFileObject<ConfigGameTypes>
    {
        private static ConfigGameTypes config;

        public static ConfigGameTypes I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (config == null)
                {
                    config = new ConfigGameTypes().Load();
                    // A fresh install keeps cash and tournament hands apart.
                    if (config.GameTypes.Count == 0)
                    {
                        config.GameTypes.Add(new GameTypeOption { Id = 1, GameType = new GameType { IsCash = true } });
                        config.GameTypes.Add(new GameTypeOption { Id = 2, GameType = new GameType { IsTourney = true } });
                    }
                }
                return config;
            }
        }

        [ProtoMember(1)]
        public List<GameTypeOption> GameTypes = new List<GameTypeOption>();

        /// <summary>
        /// The game types last chosen for a HUD, the latest first.
        /// </summary>
        [ProtoMember(2)]
        public List<GameTypeOption> PreviousGameTypesInHud = new List<GameTypeOption>();

        /// <summary>
        /// Set once the user has switched the HUD profile of a table.
        /// </summary>
        [ProtoMember(3)]
        public bool RequiresProfilesDialog;

        /// <summary>
        /// The HUD profile id of the option with this game type, or 0 when there is none.
        /// </summary>
        public int GetHudProfileId(GameType gameType)
        {
            return GetGameTypeOption(gameType)?.HudProfileId ?? 0;
        }

        public int GetPopupProfileId(GameType gameType)
        {
            return GetGameTypeOption(gameType)?.PopupProfileId ?? 0;
        }

        /// <summary>
        /// The first option whose game type the hand fits, or null when it fits none.
        /// </summary>
        public GameTypeOption GetGameTypeOption(Hand hand)
        {
            return GameTypes.FirstOrDefault(x => x.GameType.Fits(hand));
        }

        /// <summary>
        /// The option with the id, or null when there is none.
        /// </summary>
        public GameTypeOption GetGameType(int id)
        {
            return GameTypes.FirstOrDefault(x => x.Id == id);
        }

        private GameTypeOption GetGameTypeOption(GameType gameType)
        {
            return GameTypes.FirstOrDefault(x => Equals(x.GameType, gameType));
        }
    }
}
