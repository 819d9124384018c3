using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The place where a player's hands are shown.
    /// </summary>
    [ProtoContract]
    public class HandsContainer : ProtoObject
    {
    }
}
