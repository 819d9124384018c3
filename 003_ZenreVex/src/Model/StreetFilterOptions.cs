using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// What a filter asks for on one street.
    /// </summary>
    [ProtoContract]
    public class StreetFilterOptions
    {
        [ProtoMember(1)]
        public Streets Street;
        [ProtoMember(2)]
        public List<ActionRow> ActionRows = new List<ActionRow>();
    }
}
