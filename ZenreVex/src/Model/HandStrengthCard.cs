using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A hand-strength expression: cells, operators and nested cards in reading order.
    /// </summary>
    [ProtoContract]
    public class HandStrengthCard : ProtoObject
    {
        [ProtoMember(1)]
        public List<ProtoObject> Items = new List<ProtoObject>();

        /// <summary>No cell or nested card asks for anything; operators alone count as empty.</summary>
        public bool IsEmpty => Items.TrueForAll(a => a is HandStrengthCardOperator || (a as HandStrengthCardCell)?.IsEmpty == true || (a as HandStrengthCard)?.IsEmpty == true);
    }
}
