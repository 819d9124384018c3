using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A saved style template of options of type T.
    /// </summary>
    [ProtoContract]
    public class Template<T> : MultiEntity
    {
        [ProtoMember(1)]
        public T Value;
    }
}
