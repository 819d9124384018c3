using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A popup layout: what is shown when a player's HUD is opened.
    /// </summary>
    [ProtoContract]
    public class PopupProfile : MultiEntity
    {
        [ProtoMember(1)]
        public Popup Popup = new Popup();
    }
}
