using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// The colour markers players can be given; a fresh install has the default ones. Stored as one
    /// file through protobuf.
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
                return config ?? (config = new ConfigColorMarkers { ColorMarkers = DefaultColorMarkers() }.Load());
            }
        }

        [ProtoMember(1)]
        public List<ColorMarker> ColorMarkers = new List<ColorMarker>();

        /// <summary>
        /// What a fresh install offers: a fish and a regular. Their ids are fixed, as range reports
        /// and players' markers keep them.
        /// </summary>
        private static List<ColorMarker> DefaultColorMarkers()
        {
            return new List<ColorMarker>
            {
                new ColorMarker { Id = new Guid("0b7c5d3e-3f7a-4c1e-9a51-6d2f1e8a0001"), Color = "#FFE53935", Description = "Fish" },
                new ColorMarker { Id = new Guid("0b7c5d3e-3f7a-4c1e-9a51-6d2f1e8a0002"), Color = "#FF1E88E5", Description = "Reg", IsReg = true }
            };
        }
    }
}
