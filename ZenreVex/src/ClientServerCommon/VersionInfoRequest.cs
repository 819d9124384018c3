using ProtoBuf;

namespace ClientServerCommon
{
    /// <summary>
    /// Asks for the newest version, telling the server the client's own.
    /// </summary>
    [ProtoContract]
    public class VersionInfoRequest : IRequestClientPacket<VersionInfo>
    {
        [ProtoMember(1)]
        public Header Header { get; set; }

        [ProtoMember(2)]
        public string CurrentClientVersion { get; set; }
    }
}
