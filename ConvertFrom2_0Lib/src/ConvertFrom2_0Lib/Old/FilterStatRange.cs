using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// Stored data matches members by field numbers 1 to 3, not by name.
  /// </summary>
  [ProtoContract]
  public class FilterStatRange
  {
    [ProtoMember(1)]
    public int FilterId;
    [ProtoMember(2)]
    public Range Range;
    [ProtoMember(3)]
    public int MinOpportuniesCount;
  }
}
