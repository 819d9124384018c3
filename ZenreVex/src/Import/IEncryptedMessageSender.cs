using ClientServerCommon;

namespace ZenreVex.Import
{
    /// <summary>
    /// The connection to the licence server; the application registers it once connected.
    /// </summary>
    public interface IEncryptedMessageSender
    {
        /// <summary>
        /// Decrypts what the server sent over this connection.
        /// </summary>
        Decryptor Decryptor { get; }
    }
}
