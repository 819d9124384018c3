using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// Where the licence and update server listens: its address, the port of the requests and the
    /// port the update file is downloaded from. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigLicenseServer : global::Common.SingleFileObject<ConfigLicenseServer>
    {
        private static ConfigLicenseServer config;

        public static ConfigLicenseServer I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigLicenseServer().Load());
            }
        }

        [ProtoMember(1)]
        public string ServerIp = "127.0.0.1";

        [ProtoMember(2)]
        public int RequestPort = 27020;

        [ProtoMember(3)]
        public int FileRequestPort = 27021;
    }
}
