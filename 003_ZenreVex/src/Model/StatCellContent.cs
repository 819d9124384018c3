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
}
