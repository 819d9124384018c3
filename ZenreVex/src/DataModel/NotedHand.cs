using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// A hand inserted in a note: its hand history, its offset from the start of the document and
    /// its id in the database.
    /// </summary>
    [ProtoContract]
    public class NotedHand
    {
        [ProtoMember(1)]
        public string Hh;

        [ProtoMember(2)]
        public int OffsetIndex;

        /// <summary>
        /// The hand's id in the database; 0 for a hand that is not there.
        /// </summary>
        [ProtoMember(3)]
        public int HandId;
    }
}
