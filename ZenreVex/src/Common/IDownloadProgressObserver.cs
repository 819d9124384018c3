namespace ZenreVex.Common
{
    /// <summary>
    /// Hears how the download of an update goes.
    /// </summary>
    public interface IDownloadProgressObserver
    {
        void OnDownloadStarted();

        void OnDownloadSizeKnown(int bytesToDownloadCount);

        void OnBytesReceived(int bytesCount);

        void OnDownloadCompleted();
    }
}
