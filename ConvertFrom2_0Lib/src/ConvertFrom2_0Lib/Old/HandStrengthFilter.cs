using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// The hand-strength part of an old filter: the starting hands, and an expression such as
  /// "(1&amp;2)|!3" over the cells of DicId_HandStrengthCell by their ids.
  /// </summary>
  [ProtoContract]
  public class HandStrengthFilter
  {
    /// <summary>
    /// One per preflop cell (169); every hand when nothing else was stored.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    public bool[] PreflopRange = Enumerable.Repeat(true, 169).ToArray();
    [ProtoMember(2)]
    public string SystemStr;
    [ProtoMember(3)]
    public Dictionary<int, HandStrengthFilterCell> DicId_HandStrengthCell = new Dictionary<int, HandStrengthFilterCell>();
  }
}
