using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Poker;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// What an old filter asks for on one street; each action list is an alternative row.
  /// </summary>
  [ProtoContract]
  public class StreetFilterOptions
  {
    [ProtoMember(1)]
    public Streets Street;
    [ProtoMember(2)]
    public List<ActionList> Actions = new List<ActionList>();
    [ProtoMember(3)]
    public StreetDetails StreetDetails;
  }
}
