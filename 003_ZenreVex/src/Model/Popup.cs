using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A popup of a popup profile.
    /// </summary>
    [ProtoContract]
    public class Popup : ProtoObject
    {
    }
}
