using System.Collections.Generic;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// A filter (stat definition) of the old model, stored in a .filter file. The Is...Default flags
  /// tell that the filter keeps the default groups or bet sizing instead of its own.
  /// </summary>
  [ProtoContract]
  public class Filter
  {
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public bool IsBase;
    [ProtoMember(4)]
    public List<StreetFilterOptions> Streets = new List<StreetFilterOptions>();
    [ProtoMember(5)]
    public Dictionary<HandOptionParameters, double> HandOptions = new Dictionary<HandOptionParameters, double>();
    [ProtoMember(6)]
    public HandStrengthFilter HandStregth = new HandStrengthFilter();
    [ProtoMember(7)]
    public bool IsPostflopDiagramGroupsDefault;
    [ProtoMember(8)]
    public List<int> GroupsIds = new List<int>();
    [ProtoMember(9)]
    public bool IsBoardGroupsDefault;
    [ProtoMember(10)]
    public List<int> BoardGroupsIds = new List<int>();
    [ProtoMember(11)]
    public bool IsBetSizingGroupsDefault;
    [ProtoMember(12)]
    public ConfigBetSizing BetSizing = new ConfigBetSizing();
    [ProtoMember(13)]
    public BuildStatRules BuildStatRules = new BuildStatRules();
  }
}
