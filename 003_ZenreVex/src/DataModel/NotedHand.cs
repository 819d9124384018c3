using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// A hand inserted in a note: its hand history and its offset from the start of the document.
    /// </summary>
    [ProtoContract]
    public class NotedHand
    {
        [ProtoMember(1)]
        public string Hh;

        [ProtoMember(2)]
        public int OffsetIndex;
    }
}
