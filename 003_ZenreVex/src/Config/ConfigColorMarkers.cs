using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// The colour markers players can be given. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigColorMarkers : global::Common.SingleFileObject<ConfigColorMarkers>
    {
        private static ConfigColorMarkers config;

        public static ConfigColorMarkers I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigColorMarkers().Load());
            }
        }

        [ProtoMember(1)]
        public List<ColorMarker> ColorMarkers = new List<ColorMarker>();
    }
}
