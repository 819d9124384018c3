using ProtoBuf;

namespace ClientServerCommon
{
    /// <summary>
    /// Asks the file port for the newest update; the answer is the file's length and then its
    /// bytes.
    /// </summary>
    [ProtoContract]
    public class LastUpdateFileRequest
    {
        [ProtoMember(1)]
        public Header Header { get; set; }
    }
}
