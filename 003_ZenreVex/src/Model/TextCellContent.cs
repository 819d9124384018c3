using ProtoBuf;

namespace ZenreVex.Model
{
    /// <summary>
    /// Text shown in a stats table cell.
    /// </summary>
    [ProtoContract]
    public class TextCellContent
    {
        [ProtoMember(1)]
        public string Text;
    }
}
