using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A profile of a type of player.
    /// </summary>
    [ProtoContract]
    public class PlayerTypeProfile : MultiEntity
    {
    }
}
