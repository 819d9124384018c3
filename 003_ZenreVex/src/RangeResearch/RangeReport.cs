using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// A saved range research report.
    /// </summary>
    [ProtoContract]
    public class RangeReport : MultiEntity
    {
    }
}
