using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class FilterStatRange : ProtoObject
    {
    }
}
