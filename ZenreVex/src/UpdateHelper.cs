/*
 * Downloads the update package from the file server over TCP into update.zip, reporting progress
 * to an observer. It then starts the external installer and shuts the application down.
 * DownloadUpdateAsync sends a length-prefixed request carrying the sender's header, reads the
 * package size, and copies exactly that many bytes. DownloadAndUpdate wraps this and shows any
 * failure in an OK dialog instead of installing.
 */
namespace ZenreVex
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net.Sockets;
    using System.Threading.Tasks;
    using ClientServerCommon;
    using Common;
    using global::Common;

    public class UpdateHelper
    {
        public static async Task DownloadUpdateAsync(IDownloadProgressObserver observer)
        {
            observer.OnDownloadStarted();

            using (var client = new TcpClient(ServersProvider.ServerInfo.ServerIp, ServersProvider.ServerInfo.FileRequestPort))
            using (var stream = client.GetStream())
            {
                // The type id, taken from a throwaway instance, is passed to the serializer along
                // with the message.
                var bytes = new LastUpdateFileRequest {Header = Workflow.Get<EncryptedMessageSender>().Header}.SerializeWithLengthPrefix(TypeIdHelper.GetTypeId(new LastUpdateFileRequest()));
                await Task.Factory.StartNew(() => stream.WriteWithLengthPrefix(bytes));

                // The first value in the reply is the package size in bytes, which bounds the copy
                // loop below.
                var updateSize = await Task.Factory.StartNew(() => stream.ReadLengthPrefix());
                observer.OnDownloadSizeKnown(updateSize);

                var buffer = new byte[1024];
                int numberOfBytesRead;
                int totalNumberOfBytesRead = 0;
                using (var fileStream = File.Create("update.zip"))
                {
                    // Each read asks for no more than the bytes still owed, so nothing past the
                    // package is consumed; a ReadAsync result of 0 means the connection closed.
                    // For example, a size of 2500 gives reads of 1024, 1024 and 452.
                    while (totalNumberOfBytesRead < updateSize && (numberOfBytesRead = await stream.ReadAsync(buffer, 0, Math.Min(updateSize - totalNumberOfBytesRead, buffer.Length))) > 0)
                    {
                        fileStream.Write(buffer, 0, numberOfBytesRead);
                        totalNumberOfBytesRead += numberOfBytesRead;

                        observer.OnBytesReceived(numberOfBytesRead);
                    }
                }

                // An early close ends the loop short of the size; the partial update.zip stays on
                // disk, and the error is raised before completion is reported.
                if (totalNumberOfBytesRead < updateSize)
                {
                    throw new IOException("Connection closed before the whole update was received.");
                }

                observer.OnDownloadCompleted();
            }
        }

        public static async Task DownloadAndUpdate(IDownloadProgressObserver observer)
        {
            try
            {
                await DownloadUpdateAsync(observer);

                // The marker file is created before the installer is launched, so it is present by
                // the time the installer runs.
                FileHelper.CreateIfNotExists("updaterequested");

                Process.Start("installupdate.exe");
                ApplicationHelper.ShutDown();
            }
            catch (AggregateException aex)
            {
                // Only the first inner exception is shown; an AggregateException with no inner
                // exceptions shows nothing.
                if (aex.InnerExceptions.Count > 0)
                {
                    Workflow.Get<IMessageDialogService>().ShowOkDialog(aex.InnerExceptions[0].ToString());
                }
            }
            catch (Exception ex)
            {
                Workflow.Get<IMessageDialogService>().ShowOkDialog(ex.ToString());
            }
        }
    }
}
