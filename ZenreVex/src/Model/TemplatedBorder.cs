using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A saved border template.
    /// </summary>
    [ProtoContract]
    public class TemplatedBorder : MultiEntity
    {
        [ProtoMember(1)]
        public BorderOptions BorderOptions = new BorderOptions();
    }
}
