using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A page of stats.
    /// </summary>
    [ProtoContract]
    public class StatPage : MultiEntity
    {
        [ProtoMember(1)]
        public List<StatPageItem> Items = new List<StatPageItem>();
    }
}
