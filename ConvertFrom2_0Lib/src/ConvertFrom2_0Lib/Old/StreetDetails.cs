using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// The players count and pot an old street asks for at its start; details flagged default ask
  /// nothing.
  /// </summary>
  [ProtoContract]
  public class StreetDetails
  {
    [ProtoMember(1)]
    public bool IsDefault;
    [ProtoMember(2)]
    public int PlayersLeft;
    [ProtoMember(3)]
    public int PlayersRight;
    [ProtoMember(4)]
    public double InitialPotLeft;
    [ProtoMember(5)]
    public double InitialPotRight;
  }
}
