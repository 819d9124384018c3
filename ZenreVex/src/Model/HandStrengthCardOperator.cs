using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class HandStrengthCardOperator : ProtoObject
    {
        /// <summary>
        /// Protobuf field 1. Changing the number breaks reading data already stored.
        /// </summary>
        [ProtoMember(1)]
        public HandStrengthOperators Operator;
    }
}
