using ProtoBuf;

namespace ZenreVex.Model
{
    /// <summary>
    /// The content of a stats table cell that shows the player's cash win rate in bb/100, in one
    /// colour when it is positive and another when it is negative.
    /// </summary>
    [ProtoContract]
    public class CashWinRateCellContent : TextCellContent
    {
        [ProtoMember(1, IsRequired = true)]
        public string PositiveColor = "#FF4CAF50";
        [ProtoMember(2, IsRequired = true)]
        public string NegativeColor = "#FFF44336";
    }
}
