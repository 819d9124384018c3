using ProtoBuf;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The content of a cell that shows how both blinds together answer a steal: fold, call or
    /// raise, as ActionType says.
    /// </summary>
    [ProtoContract]
    public class BlindsVsStealCellContent : ProtoObject
    {
        [ProtoMember(1)]
        public ActionTypes ActionType = ActionTypes.Fold;
    }
}
