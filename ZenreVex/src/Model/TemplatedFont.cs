using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A saved font template.
    /// </summary>
    [ProtoContract]
    public class TemplatedFont : MultiEntity
    {
    }
}
