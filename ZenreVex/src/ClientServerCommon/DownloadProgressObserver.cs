using ZenreVex.Common;

namespace ClientServerCommon
{
    /// <summary>
    /// Writes the progress of the required update's download to the main log.
    /// </summary>
    public class DownloadProgressObserver : IDownloadProgressObserver
    {
        /// <summary>
        /// Stays 0 if the size never arrives, so the final log then reads "of 0 bytes".
        /// </summary>
        private int _bytesToDownload;
        private int _downloadedBytes;

        public void OnDownloadStarted()
        {
            LogSessions.Main.LogMessage("Update download started");
        }

        public void OnDownloadSizeKnown(int bytesToDownloadCount)
        {
            _bytesToDownload = bytesToDownloadCount;
            LogSessions.Main.LogMessage($"Update size: {bytesToDownloadCount} bytes");
        }

        public void OnBytesReceived(int bytesCount)
        {
            // Only summed, nothing is logged per chunk; as an int the total can't exceed
            // 2,147,483,647 bytes.
            _downloadedBytes += bytesCount;
        }

        public void OnDownloadCompleted()
        {
            LogSessions.Main.LogMessage($"Update downloaded: {_downloadedBytes} of {_bytesToDownload} bytes");
        }
    }
}
