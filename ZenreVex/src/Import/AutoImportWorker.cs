using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using Common.CompositeEvents;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import.Providers.HandsFromFiles;

namespace ZenreVex.Import
{
    /// <summary>
    /// The auto-import: watches the folders of ConfigAutoImport, with their subfolders, and once
    /// hand history files there have been left alone for a moment, imports their new hands, builds
    /// the statistics of the unbuilt hands into PsdCache and raises HandAutoImported for each
    /// hand built. It waits while a manual import runs, and tries files it could not read again.
    /// The folders are watched from its creation and again whenever ConfigAutoImport is saved.
    /// Imported files are moved to the archive folder when EnableArchive is set, and while
    /// EnableImportFromSideTracker is set the new hands of the other tracker's database are
    /// imported the same way.
    /// </summary>
    public class AutoImportWorker
    {
        /// <summary>
        /// How long files are left alone after their last change before they are read.
        /// </summary>
        private static readonly TimeSpan ImportDelay = TimeSpan.FromSeconds(1);

        /// <summary>
        /// How often the other tracker's database is read, and how far back before the last read:
        /// a hand is dated by its start and written there at its end.
        /// </summary>
        private static readonly TimeSpan SideTrackerInterval = TimeSpan.FromSeconds(10);
        private static readonly TimeSpan SideTrackerLookBack = TimeSpan.FromMinutes(10);

        private readonly object _locker = new object();
        private readonly object _importLocker = new object();
        private readonly List<FileSystemWatcher> _watchers = new List<FileSystemWatcher>();
        private readonly HashSet<string> _changedFiles = new HashSet<string>();
        private readonly Timer _importTimer;
        private readonly Timer _sideTrackerTimer;

        /// <summary>
        /// The tracker may date hands in local time or in UTC, so the earlier of the two is taken.
        /// </summary>
        private DateTime _sideTrackerReadFrom = Min(DateTime.Now, DateTime.UtcNow) - SideTrackerLookBack;

        public AutoImportWorker()
        {
            _importTimer = new Timer(_ => ImportChangedFiles());
            _sideTrackerTimer = new Timer(_ => ImportFromSideTracker(), null, SideTrackerInterval, SideTrackerInterval);
            WatchFolders(ConfigAutoImport.I);
            Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigAutoImport>>().Subscribe(WatchFolders);
        }

        private void WatchFolders(ConfigAutoImport config)
        {
            lock (_locker)
            {
                _watchers.ForEach(x => x.Dispose());
                _watchers.Clear();

                foreach (var folder in config.AutoImportFolders.Where(Directory.Exists))
                {
                    var watcher = new FileSystemWatcher(folder)
                    {
                        IncludeSubdirectories = true,
                        NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.Size
                    };
                    watcher.Created += OnFileChanged;
                    watcher.Changed += OnFileChanged;
                    watcher.Renamed += OnFileChanged;
                    watcher.EnableRaisingEvents = true;
                    _watchers.Add(watcher);
                }
            }
        }

        private void OnFileChanged(object sender, FileSystemEventArgs e)
        {
            if (HandHistoryFilesHelper.HasHandHistoryFileExtension(e.FullPath))
                ImportLater(new[] { e.FullPath });
        }

        private void ImportLater(IEnumerable<string> files)
        {
            lock (_locker)
            {
                foreach (var file in files)
                    _changedFiles.Add(file);
                _importTimer.Change(ImportDelay, Timeout.InfiniteTimeSpan);
            }
        }

        private void ImportChangedFiles()
        {
            lock (_importLocker)
            {
                List<string> files;
                lock (_locker)
                {
                    files = _changedFiles.ToList();
                    _changedFiles.Clear();
                }

                if (files.Count == 0)
                    return;

                if (Workflow.Get<ImportStateProvider>().IsManualImportRunning)
                {
                    ImportLater(files);
                    return;
                }

                try
                {
                    var existingFiles = files.Where(File.Exists).ToList();
                    ImportHelper.ImportLightFromFiles(existingFiles, CancellationToken.None, new LightImportObserver(), DateTime.MinValue);
                    BuildStats();
                    if (ConfigAutoImport.I.EnableArchive && !string.IsNullOrWhiteSpace(ConfigAutoImport.I.ArchiveDirectory))
                        existingFiles.ForEach(Archive);
                }
                catch (IOException ex)
                {
                    // The poker client may still be writing a file.
                    LogSessions.AutoImport.LogException("in AutoImportWorker.ImportChangedFiles, trying again", ex);
                    ImportLater(files);
                }
                catch (Exception ex)
                {
                    LogSessions.AutoImport.LogException("in AutoImportWorker.ImportChangedFiles", ex);
                }
            }
        }

        /// <summary>
        /// Moves the file to the archive folder, under another name when one of its name is there;
        /// a file of the archive folder itself stays.
        /// </summary>
        private static void Archive(string file)
        {
            var archiveDirectory = Path.GetFullPath(ConfigAutoImport.I.ArchiveDirectory);
            if (Path.GetDirectoryName(Path.GetFullPath(file)) == archiveDirectory.TrimEnd(Path.DirectorySeparatorChar))
                return;
            try
            {
                Directory.CreateDirectory(archiveDirectory);
                var archived = Path.Combine(archiveDirectory, Path.GetFileName(file));
                if (File.Exists(archived))
                    archived = Path.Combine(archiveDirectory, $"{Path.GetFileNameWithoutExtension(file)}.{DateTime.Now:yyyyMMddHHmmssfff}{Path.GetExtension(file)}");
                File.Move(file, archived);
            }
            catch (IOException ex)
            {
                // The poker client may still hold the file; it is moved after its next import.
                LogSessions.AutoImport.LogException($"in AutoImportWorker.Archive {file}", ex);
            }
        }

        /// <summary>
        /// Imports the hands of the other tracker's database played since a while before the last
        /// read; those already imported are passed over as duplicates.
        /// </summary>
        private void ImportFromSideTracker()
        {
            if (!ConfigAutoImport.I.EnableImportFromSideTracker)
                return;
            lock (_importLocker)
            {
                if (Workflow.Get<ImportStateProvider>().IsManualImportRunning)
                    return;
                try
                {
                    var readAt = Min(DateTime.Now, DateTime.UtcNow);
                    ImportHelper.ImportLightFromHh(ConfigAutoImport.I.SideTrackerService.GetAllHands(_sideTrackerReadFrom), CancellationToken.None, new LightImportObserver(), DateTime.MinValue);
                    BuildStats();
                    _sideTrackerReadFrom = readAt - SideTrackerLookBack;
                }
                catch (Exception ex)
                {
                    LogSessions.AutoImport.LogExceptionUnique("in AutoImportWorker.ImportFromSideTracker", ex);
                }
            }
        }

        private static DateTime Min(DateTime a, DateTime b)
        {
            return a < b ? a : b;
        }

        private static void BuildStats()
        {
            var unbuiltHandsProvider = Workflow.Get<IUnbuiltHandsProvider>();
            var buildStatsHelper = new BuildStatsHelper(Workflow.Get<PsdCache>());
            foreach (var hand in unbuiltHandsProvider.GetUnbuiltHands().ToList())
            {
                try
                {
                    buildStatsHelper.HandleHand(hand, true, true);
                    buildStatsHelper.HandsBuiltCount++;
                }
                catch (HandHandlingException)
                {
                    // Already logged by HandleHand.
                    continue;
                }

                Workflow.EventAggregator.GetEvent<HandAutoImported>().Publish(hand);
            }

            buildStatsHelper.SaveProgress();
            if (buildStatsHelper.MaxImportedHandId > 0)
                unbuiltHandsProvider.SetHandsBuilt(buildStatsHelper.MaxImportedHandId);
        }
    }
}
