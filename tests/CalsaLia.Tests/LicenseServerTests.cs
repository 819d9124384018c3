using System;
using System.IO;
using System.Threading.Tasks;
using ClientServerCommon;
using Common;
using LicenseServer;
using ZenreVex;
using ZenreVex.Common;
using ZenreVex.Common.Providers;
using ZenreVex.Config;
using Xunit;

namespace CalsaLia.Tests
{
    /// <summary>
    /// The client's exchange with the licence server stand-in, started in-process on 127.0.0.1 at
    /// the free ports its listeners were given, written to the program's setting.
    /// </summary>
    public class LicenseServerTests : IDisposable
    {
        private readonly TempDirectory _directory = new TempDirectory();
        private readonly StandInLicenseServer _server;
        private readonly EncryptedMessageSender _sender = new EncryptedMessageSender();

        private class StatusObserver : ILoadStatusObserver
        {
            public int ConnectionsLost;
            public int Reconnections;
            public void OnStatusChanged(string status) { }
            public void OnConnectionLost() => ConnectionsLost++;
            public void OnReconnected() => Reconnections++;
        }

        private class DownloadObserver : IDownloadProgressObserver
        {
            public int Size;
            public int Received;
            public void OnDownloadStarted() { }
            public void OnDownloadSizeKnown(int bytesToDownloadCount) => Size = bytesToDownloadCount;
            public void OnBytesReceived(int bytesCount) => Received += bytesCount;
            public void OnDownloadCompleted() { }
        }

        public LicenseServerTests()
        {
            // Ports of 0 let each listener take a free port. The client settings get the actual
            // ports after Start.
            ConfigLicenseServer.I.ServerIp = "127.0.0.1";
            _server = new StandInLicenseServer(ServersProvider.ServerInfo.ServerIp, 0, 0, _directory.Path);
            _server.Start();
            // These are read only after Start, once the listeners hold their ports.
            ConfigLicenseServer.I.RequestPort = _server.RequestPort;
            ConfigLicenseServer.I.FileRequestPort = _server.FileRequestPort;
            // Every test begins with the key already exchanged. Wait blocks because a constructor
            // can't await.
            _sender.RequestKeyUntilConnectedAsync(new StatusObserver()).Wait();
        }

        public void Dispose()
        {
            _server.Dispose();
            _directory.Dispose();
        }

        [Fact]
        public async Task VersionRequestAnswersTheClientsVersionWithNoUpdateRequired()
        {
            VersionInfo versionInfo = await _sender.RequestUntilConnectedAsync(new VersionInfoRequest { CurrentClientVersion = "3.1.17.0" }, new StatusObserver());

            Assert.Equal("3.1.17.0", versionInfo.CurrentVersion);
            Assert.False(versionInfo.IsRequired);
        }

        [Fact]
        public async Task VersionProviderComparesWithTheAnsweredVersion()
        {
            VersionProvider.VersionInfo = await _sender.RequestAsync(new VersionInfoRequest { CurrentClientVersion = "3.1.17" });

            Assert.Equal("3.1.17", VersionProvider.NewestVersion);
            Assert.True(VersionProvider.IsHigherOrEqual(3, 1, 17, 0));
            Assert.True(VersionProvider.IsHigherOrEqual(3, 0, 99, 9));
            Assert.False(VersionProvider.IsHigherOrEqual(3, 1, 17, 1));
            Assert.False(VersionProvider.IsHigherOrEqual(4, 0, 0, 0));
        }

        [Fact]
        public async Task RequestsAreRepeatedUntilTheServerAnswers()
        {
            // With the first server gone, the request keeps failing until a second server opens on
            // the same ports. The 500 ms delay lets at least one attempt fail first, so the
            // observer must count exactly one loss and one reconnection.
            _server.Dispose();
            var observer = new StatusObserver();

            var request = _sender.RequestUntilConnectedAsync(new VersionInfoRequest { CurrentClientVersion = "3.1.17.0" }, observer);
            await Task.Delay(500);
            // The client settings still name the first server's ports, so the new server has to
            // listen on them.
            using (var server = new StandInLicenseServer(ServersProvider.ServerInfo.ServerIp, ServersProvider.ServerInfo.RequestPort, ServersProvider.ServerInfo.FileRequestPort, _directory.Path))
            {
                server.Start();
                Assert.Equal("3.1.17.0", (await request).CurrentVersion);
            }

            Assert.Equal(1, observer.ConnectionsLost);
            Assert.Equal(1, observer.Reconnections);
        }

        [Fact]
        public async Task TrialRequestAnswersNoActiveTrial()
        {
            TrialInfoAnswer answer = await _sender.RequestAsync(new TrialInfoRequest());

            // The answer is read through the sender's decryptor, which the constructor's key
            // exchange set up.
            Assert.False(answer.TrialInfo(_sender.Decryptor).IsActive);
        }

        [Fact]
        public async Task RegisteredSerialKeyIsKeptAndTheServerRefusesItsLicence()
        {
            // The dialog reaches the sender through Workflow.
            Workflow.RegisterInstance(_sender);
            var registration = new RegistrationDialogViewModel { SerialKey = Guid.NewGuid().ToString() };
            try
            {
                await registration.Register();

                Assert.Equal(registration.SerialKey, SerialKeyProvider.SerialKey.ToString());
                Assert.False(registration.Subscription.IsActive);
            }
            finally
            {
                // The serial key file and the static licence state are cleared so that later tests
                // start unregistered.
                File.Delete(SerialKeyProvider.FilePath);
                ZenreVex.Model.LicenseProvider.LicenseInfoAnswer = null;
                ZenreVex.Model.LicenseProvider.Decryptor = null;
            }
        }

        [Fact]
        public async Task UpdateHelperDownloadsTheServedUpdateFile()
        {
            // A fixed seed gives the same 5000 bytes on every run.
            var update = new byte[5000];
            new Random(1).NextBytes(update);
            File.WriteAllBytes(_server.UpdateFilePath, update);
            Workflow.RegisterInstance(_sender);
            var observer = new DownloadObserver();

            await UpdateHelper.DownloadUpdateAsync(observer);

            // The update is written as update.zip in the working directory.
            Assert.Equal(update, File.ReadAllBytes("update.zip"));
            Assert.Equal(update.Length, observer.Received);
        }

        [Fact]
        public async Task UpdateHelperFailsWhenTheConnectionClosesBeforeTheWholeUpdate()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            // Only the file port is moved to this listener. The key exchange already happened in
            // the constructor.
            ConfigLicenseServer.I.FileRequestPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            var serving = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    // The client's request is read and discarded so that its write completes
                    // before the short answer.
                    stream.ReadWithLengthPrefix();
                    // The length of a 5000-byte update, then only 100 bytes of it.
                    stream.Write(BitConverter.GetBytes(5000), 0, 4);
                    stream.Write(new byte[100], 0, 100);
                }
            });
            Workflow.RegisterInstance(_sender);
            var observer = new DownloadObserver();

            await Assert.ThrowsAnyAsync<IOException>(() => UpdateHelper.DownloadUpdateAsync(observer));
            listener.Stop();
            // Awaiting the serving task brings up any error from the listener side.
            await serving;
        }
    }
}
