using System;
using ProtoBuf;

namespace ZenreVex.Database
{
    /// <summary>
    /// Which players the list shows in cash mode: at least MinHands cash hands and a VPIP within
    /// the bounds that are set.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class PlayersCashFilter
    {
        [ProtoMember(1)]
        public int MinHands;

        /// <summary>
        /// Lower bound of VPIP in percent, or null for none.
        /// </summary>
        [ProtoMember(2)]
        public double? MinVpip;

        /// <summary>
        /// Upper bound of VPIP in percent, or null for none.
        /// </summary>
        [ProtoMember(3)]
        public double? MaxVpip;

        /// <summary>
        /// True when the filter lets every player through.
        /// </summary>
        public bool IsDefault()
        {
            return MinHands == 0 && MinVpip == null && MaxVpip == null;
        }
    }
}
