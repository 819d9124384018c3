using ProtoBuf;
using ZenreVex.Poker;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// One cell of an old hand-strength filter: board textures on each street, and hand values on
  /// the one street HandValueStreet names.
  /// </summary>
  [ProtoContract]
  public class HandStrengthFilterCell
  {
    [ProtoMember(1)]
    public FlopBoard FlopBoardMask;
    [ProtoMember(2)]
    public TurnBoard TurnBoardMask;
    [ProtoMember(3)]
    public RiverBoard RiverBoardMask;
    [ProtoMember(4)]
    public Streets? HandValueStreet;
    [ProtoMember(5)]
    public HandValues HandValueMask;
  }
}
