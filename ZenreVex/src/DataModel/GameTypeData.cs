using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Model;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// A player's hands and winnings in one game type.
    /// </summary>
    [ProtoContract]
    public class GameTypeData
    {
        [ProtoMember(1)]
        public int GameTypeId;
        [ProtoMember(2)]
        public int HandsCount;
        /// <summary>
        /// In big blinds of each hand.
        /// </summary>
        [ProtoMember(3)]
        public double AmountWon;

        /// <summary>
        /// The stats the HUD needs whatever its layout, by RequiredStats value.
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<int, StatData> RequiredStatDatas = new Dictionary<int, StatData>();

        /// <summary>Null when the stat was not built.</summary>
        public StatData GetRequiredStatData(RequiredStats stat)
        {
            StatData statData;
            return RequiredStatDatas.TryGetValue((int)stat, out statData) ? statData : null;
        }

        public GameTypeData IncrementHandsCount()
        {
            HandsCount++;
            return this;
        }

        public GameTypeData IncrementAmountWon(double amountWon)
        {
            AmountWon += amountWon;
            return this;
        }
    }
}
