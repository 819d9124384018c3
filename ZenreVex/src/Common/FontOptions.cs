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
        [ProtoMember(3)]
        public bool IsUnderlined;

        private static readonly FontOptions defaultFont = new FontOptions { Foreground = "#FFFFFFFF" };

        /// <summary>
        /// The font of texts that have none of their own; clone it before changing it.
        /// </summary>
        public static FontOptions Default => defaultFont;

        public FontOptions Clone()
        {
            return (FontOptions)MemberwiseClone();
        }
    }
}
