using ProtoBuf;

namespace ClientServerCommon
{
    /// <summary>
    /// Asks for the subscription of the serial key in the header.
    /// </summary>
    [ProtoContract]
    public class LicenseInfoRequest : IRequestClientPacket<LicenseInfoAnswer>
    {
        [ProtoMember(1)]
        public Header Header { get; set; }
    }
}
