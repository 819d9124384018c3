using System;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// How to reach a PostgreSQL server.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ServerConnection
    {
        [ProtoMember(1)]
        public string Host;
        [ProtoMember(2)]
        public int Port;
        [ProtoMember(3)]
        public string UserName;
        [ProtoMember(4)]
        public string Password;
    }
}
