// Stand-in for the vendor's licence and update server, which cannot be had. It speaks the
// protocol of the client code (ZenreVex/src/ClientServerCommon): it gives its open key, answers
// a version request with the client's own version and no update required, a trial request with no
// active trial, and ALWAYS refuses a licence (no active subscription). On the file port it serves
// update.zip from its own update folder when one is there. It grants nothing.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using ClientServerCommon;

namespace LicenseServer
{
    /// <summary>
    /// Listens on the request port and the file port of the given address, one packet per
    /// connection.
    /// </summary>
    public class StandInLicenseServer : IDisposable
    {
        private readonly RSA _rsa = RSA.Create(2048);
        private readonly TcpListener _requestListener;
        private readonly TcpListener _fileListener;
        private readonly string _updateFolder;

        public StandInLicenseServer(string serverIp, int requestPort, int fileRequestPort, string updateFolder)
        {
            _requestListener = new TcpListener(IPAddress.Parse(serverIp), requestPort);
            _fileListener = new TcpListener(IPAddress.Parse(serverIp), fileRequestPort);
            _updateFolder = updateFolder;
        }

        public string UpdateFilePath => Path.Combine(_updateFolder, "update.zip");

        /// <summary>
        /// The ports the listeners were given once started; port 0 asks for any free one.
        /// </summary>
        public int RequestPort => ((IPEndPoint)_requestListener.LocalEndpoint).Port;

        public int FileRequestPort => ((IPEndPoint)_fileListener.LocalEndpoint).Port;

        public void Start()
        {
            _requestListener.Start();
            _fileListener.Start();
            AcceptAsync(_requestListener, AnswerRequest);
            AcceptAsync(_fileListener, SendUpdateFile);
        }

        private static async void AcceptAsync(TcpListener listener, Action<Stream> handle)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception e) when (e is ObjectDisposedException || e is SocketException)
                {
                    return;
                }

                _ = Task.Run(() =>
                {
                    using (client)
                    using (var stream = client.GetStream())
                    {
                        try
                        {
                            handle(stream);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine($"{DateTime.Now:T} connection dropped: {e.Message}");
                        }
                    }
                });
            }
        }

        private void AnswerRequest(Stream stream)
        {
            object request = stream.ReadWithLengthPrefix().DeserializeWithLengthPrefix();
            Console.WriteLine($"{DateTime.Now:T} {request?.GetType().Name ?? "unknown packet"}");
            object answer = Answer(request);
            if (answer != null)
                stream.WriteWithLengthPrefix(answer.SerializeWithLengthPrefix(TypeIdHelper.GetTypeId(answer)));
        }

        private object Answer(object request)
        {
            switch (request)
            {
                case AssymetricOpenedKeyRequest _:
                    return new AssymetricOpenedKeyAnswer { OpenedKey = _rsa.ExportRSAPublicKey() };
                case VersionInfoRequest versionRequest:
                    return new VersionInfo { CurrentVersion = versionRequest.CurrentClientVersion, IsRequired = false };
                case TrialInfoRequest trialRequest:
                    return new TrialInfoAnswer { EncryptedTrialInfo = Encrypt(trialRequest.Header, new TrialInfo { IsActive = false, DaysLeft = 0 }) };
                case LicenseInfoRequest licenseRequest:
                    return new LicenseInfoAnswer { EncryptedSubscriptionInfo = Encrypt(licenseRequest.Header, new SubscriptionInfo { IsActive = false }) };
                default:
                    return null;
            }
        }

        /// <summary>
        /// The info as JSON, encrypted with the session key the client sent in the header.
        /// </summary>
        private byte[] Encrypt<T>(Header header, T info)
        {
            byte[] sessionKey = _rsa.Decrypt(header.EncryptedSessionKey, RSAEncryptionPadding.OaepSHA256);
            using (var aes = Aes.Create())
            {
                aes.Key = sessionKey[..32];
                return aes.EncryptCbc(JsonSerializer.SerializeToUtf8Bytes(info), sessionKey[32..]);
            }
        }

        /// <summary>
        /// Reads the LastUpdateFileRequest, then sends the update file's length and its bytes; the
        /// length is 0 when the update folder holds no update.zip.
        /// </summary>
        private void SendUpdateFile(Stream stream)
        {
            stream.ReadWithLengthPrefix();
            byte[] update = File.Exists(UpdateFilePath) ? File.ReadAllBytes(UpdateFilePath) : new byte[0];
            Console.WriteLine($"{DateTime.Now:T} update file request: {update.Length} bytes");
            stream.WriteWithLengthPrefix(update);
        }

        public void Dispose()
        {
            _requestListener.Stop();
            _fileListener.Stop();
            _rsa.Dispose();
        }
    }
}
