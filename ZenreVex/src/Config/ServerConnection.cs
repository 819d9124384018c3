using System;
using Npgsql;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// Where a PostgreSQL server is and who logs in to it.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ServerConnection
    {
        [ProtoMember(1)]
        public string Server;

        [ProtoMember(2)]
        public int Port = 5432;

        [ProtoMember(3)]
        public string User;

        [ProtoMember(4)]
        public string Password;

        /// <summary>
        /// The Npgsql connection string to the given database of this server.
        /// </summary>
        public string GetConnectionString(string databaseName)
        {
            return new NpgsqlConnectionStringBuilder
            {
                Host = Server,
                Port = Port,
                Username = User,
                Password = Password,
                Database = databaseName
            }.ConnectionString;
        }
    }
}
