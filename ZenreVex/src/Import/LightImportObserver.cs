using System.Threading;
using Common;
using ZenreVex.Properties;

namespace ZenreVex.Import
{
    /// <summary>
    /// Progress of a light import: hand histories read into the database, with the files they came
    /// from when the import reads files.
    /// </summary>
    public class LightImportObserver : ProgressObserver
    {
        private int _filesProcessedCount;
        private int _duplicatesCount;

        /// <summary>
        /// Zero when the hands do not come from files.
        /// </summary>
        public int FilesToImportCount { get; set; }

        public int FilesProcessedCount => _filesProcessedCount;

        /// <summary>
        /// Hands skipped because the database already holds them.
        /// </summary>
        public int DuplicatesCount => _duplicatesCount;

        /// <summary>
        /// By files when their count is known; otherwise 100 once completed and 0 before.
        /// </summary>
        public override double ProgressPercents
        {
            get { return FilesToImportCount > 0 ? FilesProcessedCount * 100.0 / FilesToImportCount : (IsCompleted ? 100 : 0); }
        }

        /// <summary>
        /// E.g. "3/10 files, 1200 hands, 400 hands/s, 5 duplicates"; the files part only when the
        /// hands come from files, the duplicates only when there are any.
        /// </summary>
        public override string ProgressDetails
        {
            get
            {
                return (FilesToImportCount > 0 ? $"{FilesProcessedCount}/{FilesToImportCount} {MainWindow.Files}, " : null) +
                       $"{HandsProcessedCount} {MainWindow.Hands}, {Speed.Rounded(0)} {MainWindow.HandsPerSecond}" +
                       (DuplicatesCount > 0 ? $", {DuplicatesCount} {MainWindow.Duplicates}" : null);
            }
        }

        public void OnHandImported()
        {
            IncrementHandsProcessedCount();
        }

        public void OnDuplicateFound()
        {
            Interlocked.Increment(ref _duplicatesCount);
        }

        public void OnFileHandled()
        {
            Interlocked.Increment(ref _filesProcessedCount);
        }
    }
}
