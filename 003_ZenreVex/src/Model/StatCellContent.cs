using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The content of a stats table cell that shows a stat.
    /// </summary>
    [ProtoContract]
    public class StatCellContent : ProtoObject
    {
    }

    // SKELETON: the generic content of one entity, as the editors create it
    public class StatCellContent<T> : StatCellContent { }
}
