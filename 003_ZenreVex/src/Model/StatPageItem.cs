using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// An item placed on a stat page.
    /// </summary>
    [ProtoContract]
    public class StatPageItem : ProtoObject
    {
    }
}
