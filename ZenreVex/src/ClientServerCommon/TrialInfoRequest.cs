using ProtoBuf;

namespace ClientServerCommon
{
    /// <summary>
    /// Asks for the trial of this machine (a user without a serial key).
    /// </summary>
    [ProtoContract]
    public class TrialInfoRequest : IRequestClientPacket<TrialInfoAnswer>
    {
        [ProtoMember(1)]
        public Header Header { get; set; }
    }
}
