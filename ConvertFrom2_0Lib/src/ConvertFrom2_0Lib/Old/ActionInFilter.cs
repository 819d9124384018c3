using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Poker;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// One action an old filter asks for; a parameter value of -1 has no upper limit.
  /// </summary>
  [ProtoContract]
  public class ActionInFilter
  {
    [ProtoMember(1)]
    public bool IsHerosAction;
    [ProtoMember(2)]
    public Positions Positions;
    [ProtoMember(3)]
    public ActionTypes Type;
    [ProtoMember(4)]
    public Dictionary<ActionParameters, double> Pars = new Dictionary<ActionParameters, double>();
    [ProtoMember(5)]
    public List<FilterStatRange> StatRanges = new List<FilterStatRange>();
    [ProtoMember(6)]
    public bool IsStatRangesAppliedToLeftVillains;
  }
}
