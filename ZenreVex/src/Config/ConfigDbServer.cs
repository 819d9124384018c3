using System;
using System.IO;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Database;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// Database settings: the server the program works with, either the bundled one (started from
    /// DataDirectory) or a custom one, and the name of its database. Stored as one file through
    /// protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigDbServer : global::Common.SingleFileObject<ConfigDbServer>, IConnectionProvider
    {
        private static ConfigDbServer config;

        public static ConfigDbServer I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigDbServer().Load());
            }
        }

        /// <summary>
        /// When set, Server, Port, User and Password name the server; otherwise the bundled server
        /// is used.
        /// </summary>
        [ProtoMember(1)]
        public bool IsUsingCustomServer;

        [ProtoMember(2)]
        public string Server;

        [ProtoMember(3)]
        public int Port = 5432;

        [ProtoMember(4)]
        public string User;

        [ProtoMember(5)]
        public string Password;

        [ProtoMember(6)]
        public string DatabaseName = "calsalia";

        /// <summary>
        /// The data directory of the bundled server.
        /// </summary>
        [ProtoMember(7)]
        public string DataDirectory = Path.Combine(Directories.Root, "pgsql", "data");

        [ProtoMember(8)]
        public ServerConnection BundledServerConnection = new ServerConnection { Server = "localhost", Port = 5433, User = "postgres", Password = "postgres" };

        /// <summary>
        /// The server in use: the custom one when IsUsingCustomServer, else the bundled one.
        /// </summary>
        public ServerConnection ServerConnection => IsUsingCustomServer
            ? new ServerConnection { Server = Server, Port = Port, User = User, Password = Password }
            : BundledServerConnection;

        public string ConnectionString => ServerConnection.GetConnectionString(DatabaseName);
    }
}
