using ProtoBuf;
using ZenreVex.Poker;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// A bet sizing option of the old model; its field numbers are those of the current
  /// ZenreVex.Model.BetSizingOption, which reads it as it was written.
  /// </summary>
  [ProtoContract]
  public class BetSizingOption
  {
    [ProtoMember(1)]
    public ActionTypes ActionType;
    [ProtoMember(2)]
    public HandStage HandStage;
    [ProtoMember(3)]
    public Range AmountRange;
    [ProtoMember(4)]
    public Range StacksizeToXRange;
    [ProtoMember(5)]
    public bool IsAllin;
    [ProtoMember(6)]
    public bool NotAllin;
    [ProtoMember(7)]
    public bool ToPot;
    [ProtoMember(8)]
    public bool InBB;
    [ProtoMember(9)]
    public bool InM;
    [ProtoMember(10)]
    public bool ToPrevAction;
  }
}
