using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// A postflop diagram group of the old model, stored in a .fgroup file.
  /// </summary>
  [ProtoContract]
  public class FilterGroup
  {
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public bool IsBase;
    [ProtoMember(4)]
    public string Description;
    [ProtoMember(5)]
    public int FilterId;
    [ProtoMember(6)]
    public string Abbreviation;
    [ProtoMember(7)]
    public string Color;
    [ProtoMember(8)]
    public bool IsWeak;
  }
}
