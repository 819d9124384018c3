using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Common
{
    /// <summary>
    /// The versions whose first-start update work has already run. Stored as one file through
    /// protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigUpdates : global::Common.SingleFileObject<ConfigUpdates>
    {
        private static ConfigUpdates config;

        public static ConfigUpdates I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigUpdates().Load());
            }
        }

        [ProtoMember(1)]
        public List<string> RunnedVersions = new List<string>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsRunned(string version)
        {
            return RunnedVersions.Contains(version);
        }

        /// <summary>
        /// Records the version and saves at once, so the work is not repeated on the next start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRunned(string version)
        {
            RunnedVersions.Add(version);
            Save();
        }
    }
}
