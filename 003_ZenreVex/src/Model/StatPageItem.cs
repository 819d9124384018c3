using System;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// An item placed on a stat page.
    /// </summary>
    [ProtoContract]
    public class StatPageItem : ProtoObject
    {
        /// <summary>What the item shows: a stats table, a cell content, a popup of its own, ...</summary>
        [ProtoMember(1)]
        public ProtoObject Content;

        [ProtoMember(2)]
        public bool IsDisplayOptionsHidden;

        /// <summary>Names the item in the saved HUD positions.</summary>
        [ProtoMember(3)]
        public Guid Guid = Guid.NewGuid();
    }
}
