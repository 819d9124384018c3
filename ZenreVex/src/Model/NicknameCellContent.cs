using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The content of a stats table cell that shows the player's nickname.
    /// </summary>
    [ProtoContract]
    public class NicknameCellContent : ProtoObject
    {
        [ProtoMember(1)]
        public FontOptions FontOptions;
    }
}
