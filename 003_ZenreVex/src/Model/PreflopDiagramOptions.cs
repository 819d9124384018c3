using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Options of a preflop diagram.
    /// </summary>
    [ProtoContract]
    public class PreflopDiagramOptions : ProtoObject
    {
    }
}
