/*
 * Turns download callbacks into bindable progress for a view. OnDownloadSizeKnown and
 * OnBytesReceived only update the public byte counters; a DispatcherTimer started by
 * OnDownloadStarted reads them every 200 ms and recomputes percentage and text, until
 * OnDownloadCompleted stops it. OnDownloadCompleted therefore needs OnDownloadStarted to have run
 * first. The progressless flag is set at start and cleared once downloaded data rounds above zero
 * megabytes.
 */
using System;
using System.Windows.Threading;
using Common;

namespace ZenreVex.Common
{
    public class DownloadProgressViewModel : ObservableObject, IDownloadProgressObserver
    {
        private double _progressPercents;
        public DispatcherTimer _updateProgressTimer;
        private string _prorgessDescription;
        private bool _performingProgresslessOperation;

        public int BytesToDownload;
        public int DownloadedBytes;

        public double ProgressPercents
        {
            get { return _progressPercents; }
            set
            {
                _progressPercents = value;
                RaisePropertyChanged(nameof(ProgressPercents));
            }
        }

        public string ProrgessDescription
        {
            get { return _prorgessDescription; }
            set
            {
                _prorgessDescription = value;
                RaisePropertyChanged(nameof(ProrgessDescription));
            }
        }

        public bool PerformingProgresslessOperation
        {
            get { return _performingProgresslessOperation; }
            set
            {
                _performingProgresslessOperation = value;
                RaisePropertyChanged(nameof(PerformingProgresslessOperation));
            }
        }

        private void UpdateProgress()
        {
            // For example 5242880 of 10485760 bytes gives 50; while BytesToDownload is still 0 the
            // double division yields NaN or infinity.
            ProgressPercents = DownloadedBytes / (double)BytesToDownload * 100;
            // ToMb rounds to two decimals, so the indeterminate state ends only after at least
            // 5243 bytes have arrived.
            if (ToMb(DownloadedBytes) > 0)
            {
                PerformingProgresslessOperation = false;
            }
            ProrgessDescription = $"{ToMb(DownloadedBytes)}/{ToMb(BytesToDownload)} Mb";
        }

        #region IDownloadProgressObserver
        public void OnDownloadStarted()
        {
            PerformingProgresslessOperation = true;

            // The Tick handler runs on the dispatcher of the thread that calls this method, so the
            // bound properties are set on that thread.
            _updateProgressTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            _updateProgressTimer.Tick += (_, __) =>
            {
                UpdateProgress();
            };
            _updateProgressTimer.Start();
        }

        private double ToMb(int bytes)
        {
            // Divides by 1024 twice and rounds to two decimals, so 1572864 bytes gives 1.5.
            return Math.Round(bytes/1024.0/1024, 2);
        }

        public void OnDownloadSizeKnown(int bytesToDownloadCount)
        {
            BytesToDownload = bytesToDownloadCount;
        }

        public void OnBytesReceived(int bytesCount)
        {
            // Sums chunk sizes; the total is read only when the timer ticks.
            DownloadedBytes += bytesCount;
        }

        public void OnDownloadCompleted()
        {
            _updateProgressTimer.Stop();
        }
        #endregion IDownloadProgressObserver
    }
}
