/*
 * Flushes the PSD caches of every thread's BuildStatsHelper, either on a periodic timer or when a
 * memory monitor reports a limit, and also supplies the memory-limit policy that the monitor
 * receives. Both triggers run SavePlayers on a task and block until it ends. SavePlayers holds a
 * lock, pauses the monitor while flushing, then waits, forces a garbage collection and restarts
 * the monitor. IsSavingPlayers and isDisposing make either trigger skip while a save or disposal
 * is under way, and Dispose takes the same lock, so it waits for a running save.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using ZenreVex.Common;
using Common;
using Timer = System.Timers.Timer;

namespace ZenreVex.Import
{
    public class SavePlayersManager : IDisposable, IMemoryLimitReachedPolicy
    {
		private readonly ThreadLocal<BuildStatsHelper> buildStatsHelper;
	    private readonly MemoryMonitor memoryMonitor;
		private readonly Timer timer;
		public bool IsSavingPlayers;
	    private readonly object lockObject;

		private bool isDisposing;
		public bool CriticalMemoryMode;
		private Task savePlayersTask;

		public SavePlayersManager(ThreadLocal<BuildStatsHelper> buildStatsHelper)
		{
		    lockObject = new object();

			this.buildStatsHelper = buildStatsHelper;
			// The monitor receives this object as its memory-limit policy; see IsOutOfMemoryLimit.
			memoryMonitor = new MemoryMonitor(this, 3000, ZenreVex.Common.LogSessions.Import);
			memoryMonitor.MemoryLimitReached += args =>
			{
				if (args.OverpassMemoryLimit)
				{
					LogSessions.Import.LogWarning($"Memory limit reached: {args}");
				}
				else
				{
					LogSessions.Import.LogWarning($"Memory limit reached WITHOUR OVERPASS LIMITS: {args}");
				}

				if (IsSavingPlayers || isDisposing) return;

				// Set only when the limit is reached without overpassing limits, and nothing here
				// clears it.
				if (!CriticalMemoryMode && !args.OverpassMemoryLimit)
					CriticalMemoryMode = true;

				LogSessions.Import.LogMessage("Going to save players because memory limit reached");
				savePlayersTask = Task.Run(() => SavePlayers());
				// Blocking keeps savePlayersTask non-null for the whole save, so
				// WaitUntillSavePlayersFininshed can wait on it.
				savePlayersTask.Wait();

				savePlayersTask = null;
			};

			timer = new Timer
			{
				Interval = ConfigImport.SavePlayersCacheIntervalSec * 1000
			};

			timer.Elapsed += (_, __) =>
			{
				if (IsSavingPlayers) return;
				if (isDisposing) return;

				LogSessions.Import.LogMessage("Going to save players by timer tick");
				savePlayersTask = Task.Run(() => SavePlayers());
				savePlayersTask.Wait();
				savePlayersTask = null;
			};

			memoryMonitor.Start();
			timer.Start();
		}

        public void WaitUntillSavePlayersFininshed()
        {
            // Null when no triggered save is running, so this returns at once; direct SavePlayers
            // calls are not tracked here.
            savePlayersTask?.Wait();
        }

        public void SavePlayers()
		{
		    lock (lockObject)
		    {
		        LogSessions.Import.EnterMethod("SavePlayersManager.SavePlayers");

                IsSavingPlayers = true;

		        Stopwatch sw = Stopwatch.StartNew();

		        // If every thread's cache is empty, nothing is flushed and the monitor is left
		        // running.
		        if (buildStatsHelper.Values.All(x => x.PsdCache.IsEmpty))
		        {
		            LogSessions.Import.LogWarning("Skipping SavePlayers because PsdCaches are empty");
		        }
		        else
		        {
		            // Stopped so it cannot raise another limit event while the flush is under way.
		            memoryMonitor.Stop();
		            buildStatsHelper.Values.ForEach(x => { x.PsdCache.FlushAllItems(); });

		            // The lock stays held until the collection has run and the monitor has
		            // restarted.
		            Task.Delay(1500)
		                .ContinueWith(_ => GCHelper.CollectAndLog())
		                .ContinueWith(a => memoryMonitor.Start())
		                .Wait();
		        }

		        sw.Stop();

		        IsSavingPlayers = false;

		        LogSessions.Import.LeaveMethod($"SavePlayersManager.SavePlayers, {sw.ElapsedMilliseconds}ms");
		    }
        }

        public void Dispose()
		{
			lock (lockObject)
			{
				if (isDisposing)
					return;

				isDisposing = true;

				memoryMonitor?.Dispose();
				timer?.Dispose();
			}
		}

		/// <summary>
		/// Thresholds are in MB: 800 free with 3200 used matches the second rule, while 4500 free
		/// with 7500 used returns false.
		/// </summary>
		public bool IsOutOfMemoryLimit(float availableMemoryMb, float usedMemoryMb)
		{
			if (availableMemoryMb < 500 && usedMemoryMb > 1500)
				return true;

			if (availableMemoryMb < 1000 && usedMemoryMb > 3000)
				return true;

			if (availableMemoryMb < 2000 && usedMemoryMb > 5000)
				return true;

			if (availableMemoryMb < 3000)
			{
				if (usedMemoryMb > 6000)
					return true;
			}

			if (availableMemoryMb < 4000)
			{
				if (usedMemoryMb > 7000)
					return true;
			}

			if (usedMemoryMb > 8000)
				return true;

			// Under 200 MB free counts as over the limit, whatever the usage.
			if (availableMemoryMb < 200)
				return true;

			return false;
		}
	}
}
