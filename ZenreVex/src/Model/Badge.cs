using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A badge shown for a player.
    /// </summary>
    [ProtoContract]
    public class Badge : MultiEntity
    {
    }
}
