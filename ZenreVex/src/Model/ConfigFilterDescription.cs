using System;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// How descriptions of display options look, stored as one file through protobuf. Its static
    /// properties are the labels of the display options, each named like the option's field.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigFilterDescription : global::Common.SingleFileObject<ConfigFilterDescription>
    {
        /// <summary>
        /// Loaded on first read and then kept for the life of the process.
        /// </summary>
        private static ConfigFilterDescription config;

        public static ConfigFilterDescription I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigFilterDescription().Load());
            }
        }

        /// <summary>
        /// Put before each entry of a list, such as a filter name.
        /// </summary>
        [ProtoMember(1)]
        public string Indent = "    ";

        /// <summary>
        /// Only the font size defaults differently from a plain FontOptions.
        /// </summary>
        [ProtoMember(2)]
        public FontOptions Header1 = new FontOptions { FontSize = 14 };

        [ProtoMember(3)]
        public FontOptions DisplayOptionsFont = new FontOptions();

        /// <summary>
        /// These labels are static and carry no ProtoMember attribute, so they are never written to
        /// the file and always come from code.
        /// </summary>
        public static string InitialPlayersRange => "Players at the table";
        public static string BBRange => "Big blind";
        public static string InitialStacksizeInMRange => "Stack in M";
        public static string EffInitialStacksizeInMRange => "Effective stack in M";
        public static string InitialStacksizeInBBRange => "Stack in BB";
        public static string EffInitialStacksizeInBBRange => "Effective stack in BB";
        public static string HandsRange => "Hands";
        public static string HerosInitialStacksizeInBBRange => "Hero's stack in BB";
        public static string HerosInitialStacksizeInMRange => "Hero's stack in M";
        public static string PlayersLeftRange => "Players left in the hand";
        public static string Ante => "Ante";
        public static string EffInitialStackVsHeroInBB => "Effective stack vs hero in BB";
        public static string EffInitialStackVsHeroInM => "Effective stack vs hero in M";
        public static string Chipsum => "Chips on the table";
        public static string EffStackOnFirstActionRange => "Effective stack on the first action";
        public static string EffStackOnFirstActionAmongVpipedRange => "Effective stack on the first action among players who put money in";
        public static string EffInitialStackAmongNextPlayersInBB => "Effective stack among the next players in BB";
        public static string EffInitialStackAmongNextPlayersInM => "Effective stack among the next players in M";

        /// <summary>
        /// Labels for the yes-or-no display options. They stay out of the stored file too.
        /// </summary>
        public static string IsInPositionToHero => "In position to hero";
        public static string IsOutOfPositionToHero => "Out of position to hero";
        public static string IsInPositionToHeroPreflop => "In position to hero preflop";
        public static string IsOutOfPositionToHeroPreflop => "Out of position to hero preflop";
        public static string IsReg => "Regular";
        public static string IsFish => "Fish";
        public static string IsZoom => "Zoom";
        public static string IsPacific => "Pacific";
        public static string IsNotPacific => "Not Pacific";
        public static string HideWhenPlayerFolded => "Hide when the player folded";
        public static string IsPlayerDidOpenRaise => "Player open-raised";
        public static string IsPlayerDid3bet => "Player 3-bet";
        public static string IsPlayerDidCall3bet => "Player called a 3-bet";
        public static string IsPlayerDidCallOpenRaise => "Player called an open raise";
        public static string IsHuOnFlop => "Heads-up on the flop";
    }
}
