using ProtoBuf;

namespace ZenreVex.Common
{
    /// <summary>
    /// Size and colour of a text. A null Foreground keeps the colour the text already has.
    /// </summary>
    [ProtoContract]
    public class FontOptions
    {
        [ProtoMember(1, IsRequired = true)]
        public double FontSize = 12;
        [ProtoMember(2)]
        public string Foreground;
    }
}
