using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A saved background template: a colour such as "#2C2C2C".
    /// </summary>
    [ProtoContract]
    public class TemplatedBackground : MultiEntity
    {
        [ProtoMember(1)]
        public string Background;
    }
}
