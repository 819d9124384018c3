/*
 * Holds what one statistics view shows for a player: stats, hand count, game type, notes and the
 * current hand. IsReg is worked out on first use and cached. Clone gives a shallow copy that
 * shares the referenced objects, and WithStatData changes this instance in place.
 */
using System;
using System.Collections.Generic;

// ReSharper disable InconsistentNaming

namespace ZenreVex.DataView
{
    public class StatisticsViewData : global::Common.ICloneable<StatisticsViewData>
    {
        public DataModel.PlayersStatisticsData Psd;

        public int HandsCount;

        public Model.GameTypeOption GameTypeOption;

        public DataModel.GameTypeStatData GameTypeStatData;

        public List<Model.NoteGroup> NoteGroups; // notes

        public ParseAndProcess.Hand CurrentHand;
        public ParseAndProcess.PlayerInHand PlayerInHand;

        bool? isReg;
        /// <summary>
        /// In a current hand that is not dynamic and has a PlayerInHand, the flag comes from that
        /// hand. Otherwise it is asked of IRegHelper by nickname, room and game type. The first
        /// result, false included, is cached, and a clone computes it afresh.
        /// </summary>
        public bool IsReg => isReg ?? (isReg = CurrentHand != null && !CurrentHand.IsDynamic && PlayerInHand != null
            ? PlayerInHand?.IsReg
            : global::Common.Workflow.Get<Database.IRegHelper>().IsReg(Nickname, Player.Room, GameTypeOption))
                .Value;

        public DataModel.PlayerNotes PlayerNotes;

        public DataModel.StatData StatData;
        public HashSet<int> FilterIdsWithNotes;
        public DataModel.PlayerDynamicDisplayData PlayerDynamicDisplayData;

        /// <summary>
        /// When Psd is null, Player is the default value and Nickname is null.
        /// </summary>
        public Poker.NicknameRoom Player => Psd?.Player ?? default(Poker.NicknameRoom);
        public string Nickname => Psd?.Player.Nickname;

        public StatisticsViewData Clone()
        {
            return new StatisticsViewData
            {
                Psd = Psd,
                HandsCount = HandsCount,
                GameTypeOption = GameTypeOption,
                GameTypeStatData = GameTypeStatData,
                NoteGroups = NoteGroups,
                CurrentHand = CurrentHand,
                PlayerNotes = PlayerNotes,
                StatData = StatData
            };
        }

        /// <summary>
        /// Returns this, not a copy, so call it on Clone() to keep the original unchanged.
        /// </summary>
        public StatisticsViewData WithStatData(DataModel.StatData statData)
        {
            StatData = statData;
            return this;
        }
    }
}
