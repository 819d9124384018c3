using ProtoBuf;

namespace ClientServerCommon
{
    /// <summary>
    /// Sent with every request once the key is known: the session key encrypted with the server's
    /// open key, and who asks (the serial key, if any, and the machine's fingerprint).
    /// </summary>
    [ProtoContract]
    public class Header
    {
        [ProtoMember(1)]
        public byte[] EncryptedSessionKey { get; set; }

        [ProtoMember(2)]
        public string SerialKey { get; set; }

        [ProtoMember(3)]
        public string FingerPrint { get; set; }
    }
}
