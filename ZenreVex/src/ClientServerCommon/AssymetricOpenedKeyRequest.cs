using ProtoBuf;

namespace ClientServerCommon
{
    /// <summary>
    /// Asks the server for its open (public) key, the first request of a session.
    /// </summary>
    [ProtoContract]
    public class AssymetricOpenedKeyRequest : IRequestClientPacket<AssymetricOpenedKeyAnswer>
    {
        [ProtoMember(1)]
        public Header Header { get; set; }
    }
}
