using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A page of stats.
    /// </summary>
    [ProtoContract]
    public class StatPage : MultiEntity
    {
    }
}
