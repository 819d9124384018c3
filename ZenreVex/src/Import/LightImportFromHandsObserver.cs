/*
 * Reports light-import progress against a known hand total when HandsToImportCount is set, and
 * otherwise shows a running count.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Properties;

namespace ZenreVex.Import
{
    public class LightImportFromHandsObserver : LightImportObserver
    {
        public int HandsToImportCount { get; set; }

        public override double ProgressPercents
        {
            // With 250 of 1000 hands processed this gives 25; without a total it stays 0 until the
            // import completes, then shows 100.
            get { return HandsToImportCount > 0 ? HandsProcessedCount * 100.0 / HandsToImportCount : (IsCompleted ? 100 : 0); }
        }

        public override string ProgressDetails 
        {
            get
            {
                // The duplicates part is added only when there are duplicates; the null otherwise
                // adds nothing to the text.
                return HandsToImportCount > 0
                    ? $"{HandsProcessedCount}/{HandsToImportCount} " +
                      $"{MainWindow.Hands}, {Speed.Rounded(0)} {MainWindow.HandsPerSecond}" +
                      $"{(DuplicatesCount > 0 ? ", " + DuplicatesCount + " " + MainWindow.Duplicates : null)}"
                    : $"{HandsProcessedCount} " +
                      $"{MainWindow.Hands}, {Speed.Rounded(0)} {MainWindow.HandsPerSecond}" +
                      $"{(DuplicatesCount > 0 ? ", " + DuplicatesCount + " " + MainWindow.Duplicates : null)}";
            }
        }
    }
}
