using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A HUD layout: what is shown over the poker tables.
    /// </summary>
    [ProtoContract]
    public class HudProfile : MultiEntity
    {
        [ProtoMember(1)]
        public Popup Popup = new Popup();
    }
}
