using ProtoBuf;
using ZenreVex.DataModel;

namespace ZenreVex.Import
{
    /// <summary>
    /// A player's statistics of one filter in one game type.
    /// </summary>
    [ProtoContract]
    public class FilterStatData
    {
        [ProtoMember(1)]
        public int FilterId;
        [ProtoMember(2)]
        public int GameTypeId;
        [ProtoMember(3)]
        public StatData StatData = new StatData();
    }
}
