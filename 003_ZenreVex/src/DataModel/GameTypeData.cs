using ProtoBuf;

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
