using System;
using ProtoBuf;

namespace ZenreVex.Database
{
    /// <summary>
    /// Which players the list shows in tournament mode: at least MinHands tournament hands.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class PlayersTournametnsFilter
    {
        [ProtoMember(1)]
        public int MinHands;

        /// <summary>
        /// True when the filter lets every player through.
        /// </summary>
        public bool IsDefault()
        {
            return MinHands == 0;
        }
    }
}
