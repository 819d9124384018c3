namespace ClientServerCommon
{
    /// <summary>
    /// A request the client sends to the licence server, answered with a TAnswer.
    /// </summary>
    public interface IRequestClientPacket<TAnswer>
    {
        Header Header { get; set; }
    }
}
