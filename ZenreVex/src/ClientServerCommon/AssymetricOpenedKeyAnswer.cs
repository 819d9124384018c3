using ProtoBuf;

namespace ClientServerCommon
{
    /// <summary>
    /// The server's open RSA key (PKCS#1); the client encrypts its session key with it.
    /// </summary>
    [ProtoContract]
    public class AssymetricOpenedKeyAnswer
    {
        [ProtoMember(1)]
        public byte[] OpenedKey { get; set; }
    }
}
