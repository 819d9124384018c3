using System;
using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;

namespace ZenreVex.Common
{
    [ProtoContract]
    [Serializable]
    public class ConfigWindowsPositions : global::Common.SingleFileObject<ConfigWindowsPositions>
    {
        private static ConfigWindowsPositions config;

        public static ConfigWindowsPositions I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigWindowsPositions().Load());
            }
        }

        /// <summary>
        /// The protobuf field number identifies this member in files already saved, so changing it
        /// stops those files from loading their placements.
        /// </summary>
        [ProtoMember(1)]
        public SerializableDictionary<string, string> Placements = new SerializableDictionary<string, string>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetPlacement(string wndTitle)
        {
            return Placements.GetValue(wndTitle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlacement(string wndTitle, string placement)
        {
            Placements.AddOrSet(wndTitle, placement);
        }
    }
}
