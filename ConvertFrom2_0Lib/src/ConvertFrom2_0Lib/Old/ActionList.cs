using System.Collections.Generic;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// One row of actions of an old street; protobuf cannot hold a list of lists directly.
  /// </summary>
  [ProtoContract]
  public class ActionList
  {
    [ProtoMember(1)]
    public List<ActionInFilter> List = new List<ActionInFilter>();
  }
}
