using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Npgsql;
using NpgsqlTypes;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    /// <summary>
    /// The light import, which puts hand histories into the database, and the statistics build.
    /// </summary>
    public static class ImportHelper
    {
        /// <summary>
        /// Imports the hands of the files. Returns the number of hands put into the database.
        /// </summary>
        public static int ImportLightFromFiles(IEnumerable<string> files, CancellationToken cancellationToken,
            LightImportObserver observer, DateTime minDatePlayed)
        {
            return ImportLightFromHh(ReadFiles(files, observer), cancellationToken, observer, minDatePlayed);
        }

        /// <summary>
        /// Imports the hand histories: a hand played before the date or that no parser reads is
        /// passed over, one the database holds is counted as a duplicate, any other is inserted.
        /// Returns the number of hands put into the database. The players' base stats take in the
        /// imported hands and are written to the players table.
        /// </summary>
        public static int ImportLightFromHh(IEnumerable<string> handHistories, CancellationToken cancellationToken,
            LightImportObserver observer, DateTime minDatePlayed)
        {
            var importedCount = 0;
            var checkDuplicates = new CheckDuplicates();
            var baseStatsRepository = Workflow.Get<PlayersBaseStatsRepository>();
            var players = new Dictionary<(string, Rooms), Player>();
            var newPlayers = new HashSet<Player>();

            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand("INSERT INTO hands (room_id, game_number, date_played, hand_history) VALUES (@roomId, @gamenumber, @datePlayed, @hh)", connection))
            {
                var roomId = command.Parameters.Add("roomId", NpgsqlDbType.Integer);
                var gamenumber = command.Parameters.Add("gamenumber", NpgsqlDbType.Bigint);
                var datePlayed = command.Parameters.Add("datePlayed", NpgsqlDbType.Timestamp);
                var hh = command.Parameters.Add("hh", NpgsqlDbType.Text);

                foreach (var handHistory in handHistories)
                {
                    if (cancellationToken.IsCancellationRequested) break;

                    var hand = Hand.FromHandHistoryUnprocessed(handHistory);
                    if (hand == null || hand.DatePlayed < minDatePlayed) continue;

                    if (checkDuplicates.DoesHandsExistsInDb(hand.Room, hand.GameNumber))
                    {
                        observer.OnDuplicateFound();
                        continue;
                    }

                    roomId.Value = (int)hand.Room;
                    gamenumber.Value = hand.GameNumber;
                    datePlayed.Value = hand.DatePlayed;
                    hh.Value = handHistory;
                    command.ExecuteNonQuery();
                    AddBaseStats(hand, baseStatsRepository, players, newPlayers);

                    importedCount++;
                    observer.OnHandImported();
                }
            }

            SavePlayers(players.Values, newPlayers);

            if (cancellationToken.IsCancellationRequested)
                observer.OnStopped();
            else
                observer.OnCompleted();

            return importedCount;
        }

        /// <summary>
        /// Counts the hand into each dealt-in player's preflop base stats.
        /// </summary>
        private static void AddBaseStats(Hand hand, PlayersBaseStatsRepository repository, Dictionary<(string, Rooms), Player> players, HashSet<Player> newPlayers)
        {
            hand.Process(null);
            foreach (var playerInHand in hand.Players.Where(x => !x.IsSittingOut))
            {
                if (!players.TryGetValue((playerInHand.Nickname, hand.Room), out Player player))
                {
                    PlayerBaseStats stats = repository.Get(playerInHand.Nickname, hand.Room);
                    player = new Player { Room = hand.Room, Nickname = playerInHand.Nickname, BaseStats = stats ?? new PlayerBaseStats() };
                    players.Add((player.Nickname, player.Room), player);
                    if (stats == null)
                    {
                        newPlayers.Add(player);
                        repository.Set(player.Nickname, player.Room, player.BaseStats);
                    }
                }

                lock (player.BaseStats)
                {
                    player.BaseStats.Hands++;
                    player.BaseStats.AddPreflop(playerInHand.PreflopActionRow, playerInHand.PreflopActionFacing);
                }
            }
        }

        /// <summary>
        /// Inserts the players new to the players table and updates the others.
        /// </summary>
        private static void SavePlayers(IEnumerable<Player> players, HashSet<Player> newPlayers)
        {
            var insert = new InsertPlayersCash();
            var update = new UpdatePlayersCash();
            foreach (var player in players)
            {
                if (newPlayers.Contains(player))
                    insert.Add(player);
                else
                    update.Add(player);
            }

            if (newPlayers.Count > 0)
                insert.Execute();
            update.Execute();
        }

        /// <summary>
        /// Builds the statistics of the hands on as many threads as there are processors, each
        /// with its own BuildStatsHelper, and saves them; the hands up to the last one taken then
        /// count as built. A cancel lets every thread finish its hand before the saving.
        /// </summary>
        public static void BuildStats(IEnumerable<Hand> hands, CancellationToken cancellationToken, BuildStatsWorkerObserver observer)
        {
            if (cancellationToken.IsCancellationRequested) return;

            using (var buildStatsHelpers = new ThreadLocal<BuildStatsHelper>(() => new BuildStatsHelper(new PsdPartialCache()), true))
            using (var savePlayersManager = new SavePlayersManager(buildStatsHelpers))
            {
                RunBuildStatsWorkers(hands, buildStatsHelpers, cancellationToken, observer);

                savePlayersManager.WaitUntillSavePlayersFininshed();
                savePlayersManager.SavePlayers();

                SaveBuildProgress(buildStatsHelpers);
            }
        }

        /// <summary>
        /// The build's workers, one a processor, take the hands in turn and build each with the
        /// BuildStatsHelper of their thread; returns when all have ended.
        /// </summary>
        public static void RunBuildStatsWorkers(IEnumerable<Hand> hands, ThreadLocal<BuildStatsHelper> buildStatsHelpers, CancellationToken cancellationToken, BuildStatsWorkerObserver observer)
        {
            using (var enumerator = hands.GetEnumerator())
            {
                var controller = new BuildStatsWorkerObserversController(observer);
                var workers = new List<BuildStatsWorker>();
                for (var i = 0; i < Environment.ProcessorCount; i++)
                {
                    var workerObserver = new BuildStatsWorkerPararrelObserver();
                    controller.Add(workerObserver);
                    workers.Add(new BuildStatsWorker(enumerator, buildStatsHelpers, observer) { EnumerationWorkerObserver = workerObserver });
                }

                using (cancellationToken.Register(() => workers.ForEach(x => x.Stop())))
                {
                    Task.WaitAll(workers.Select(x => Task.Factory.StartNew(x.Start, TaskCreationOptions.LongRunning)).ToArray());
                }
            }
        }

        /// <summary>
        /// Adds the workers' built hands to the database's counter and marks the hands up to the
        /// last one taken as built.
        /// </summary>
        public static void SaveBuildProgress(ThreadLocal<BuildStatsHelper> buildStatsHelpers)
        {
            foreach (var buildStatsHelper in buildStatsHelpers.Values)
                buildStatsHelper.SaveProgress();

            var maxHandId = buildStatsHelpers.Values.Select(x => x.MaxImportedHandId).DefaultIfEmpty().Max();
            if (maxHandId > 0)
                Workflow.Get<IUnbuiltHandsProvider>().SetHandsBuilt(maxHandId);
        }

        /// <summary>
        /// The hand histories of the files, telling the observer of each file read through.
        /// </summary>
        private static IEnumerable<string> ReadFiles(IEnumerable<string> files, LightImportObserver observer)
        {
            foreach (var file in files)
            {
                foreach (var handHistory in HandsFromFilesProvider.GetHandHistories(file))
                    yield return handHistory;

                observer.OnFileHandled();
            }
        }
    }
}
