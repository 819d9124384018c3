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
    /// </summary>
    public class AutoImportWorker
    {
        /// <summary>
        /// How long files are left alone after their last change before they are read.
        /// </summary>
        private static readonly TimeSpan ImportDelay = TimeSpan.FromSeconds(1);

        private readonly object _locker = new object();
        private readonly object _importLocker = new object();
        private readonly List<FileSystemWatcher> _watchers = new List<FileSystemWatcher>();
        private readonly HashSet<string> _changedFiles = new HashSet<string>();
        private readonly Timer _importTimer;

        public AutoImportWorker()
        {
            _importTimer = new Timer(_ => ImportChangedFiles());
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
                    Import(files.Where(File.Exists).ToList());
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

        private static void Import(List<string> files)
        {
            ImportHelper.ImportLightFromFiles(files, CancellationToken.None, new LightImportObserver(), DateTime.MinValue);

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
