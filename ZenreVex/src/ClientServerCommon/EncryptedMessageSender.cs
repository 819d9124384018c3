using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using ZenreVex;
using ZenreVex.Common.Providers;
using ZenreVex.Import;
using ZenreVex.Telemetry;

namespace ClientServerCommon
{
    /// <summary>
    /// The client's connection to the licence server. It first asks for the server's open key and
    /// makes a session key that it sends, encrypted with that key, in the Header of each request;
    /// the server encrypts its licence answers with the session key, which Decryptor reads.
    /// </summary>
    public class EncryptedMessageSender : IEncryptedMessageSender
    {
        /// <summary>
        /// How long to wait before trying an unreachable server again.
        /// </summary>
        private static readonly TimeSpan ReconnectDelay = TimeSpan.FromSeconds(5);

        public Decryptor Decryptor { get; private set; }

        public Header Header { get; private set; }

        /// <summary>
        /// Asks for the server's open key until the server answers, then makes the session key.
        /// </summary>
        public async Task RequestKeyUntilConnectedAsync(ILoadStatusObserver observer)
        {
            NetData.KeyAnswer = await RequestUntilConnectedAsync(new AssymetricOpenedKeyRequest(), observer);

            byte[] key = RandomNumberGenerator.GetBytes(32);
            byte[] iv = RandomNumberGenerator.GetBytes(16);
            byte[] sessionKey = new byte[key.Length + iv.Length];
            key.CopyTo(sessionKey, 0);
            iv.CopyTo(sessionKey, key.Length);

            using (var rsa = RSA.Create())
            {
                rsa.ImportRSAPublicKey(NetData.KeyAnswer.OpenedKey, out _);
                Header = new Header
                {
                    EncryptedSessionKey = rsa.Encrypt(sessionKey, RSAEncryptionPadding.OaepSHA256),
                    SerialKey = SerialKeyProvider.SerialKey?.ToString(),
                    FingerPrint = new FingerPrintProvider().GetFingerPrint()
                };
            }
            Decryptor = new Decryptor(key, iv);
        }

        /// <summary>
        /// Sends the request until the server answers. The observer hears when the server is lost
        /// and when it answers again.
        /// </summary>
        public async Task<TAnswer> RequestUntilConnectedAsync<TAnswer>(IRequestClientPacket<TAnswer> packet, ILoadStatusObserver observer)
        {
            bool isConnectionLost = false;
            while (true)
            {
                try
                {
                    TAnswer answer = await RequestAsync(packet);
                    if (isConnectionLost)
                        observer.OnReconnected();
                    return answer;
                }
                catch (Exception e) when (e is SocketException || e is IOException)
                {
                    if (!isConnectionLost)
                        observer.OnConnectionLost();
                    isConnectionLost = true;
                    await Task.Delay(ReconnectDelay);
                }
            }
        }

        /// <summary>
        /// Sends the request once over a new connection and reads the answer.
        /// </summary>
        public async Task<TAnswer> RequestAsync<TAnswer>(IRequestClientPacket<TAnswer> packet)
        {
            packet.Header = Header;

            using (var client = new TcpClient())
            {
                await client.ConnectAsync(ServersProvider.ServerInfo.ServerIp, ServersProvider.ServerInfo.RequestPort);
                using (var stream = client.GetStream())
                {
                    var bytes = packet.SerializeWithLengthPrefix(TypeIdHelper.GetTypeId(packet));
                    return await Task.Factory.StartNew(() =>
                    {
                        stream.WriteWithLengthPrefix(bytes);
                        return (TAnswer)stream.ReadWithLengthPrefix().DeserializeWithLengthPrefix();
                    });
                }
            }
        }
    }
}
