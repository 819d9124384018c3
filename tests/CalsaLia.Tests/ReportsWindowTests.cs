using System;
using System.Collections.Generic;
using Common;
using Npgsql;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    public class ReportsWindowTests
    {
        /// <summary>
        /// Stores a tournament whose only varying values are its id and buy-in.
        /// </summary>
        private static void StoreTournament(int tournamentId, double buyIn)
        {
            using var connection = ConnectionProvider.OpenConnection();
            using var command = new NpgsqlCommand(@"INSERT INTO tournaments (room_id, tournament_id, currency, buy_in, is_double_or_nothing, has_bounty, is_limit, is_omaha, table_size)
VALUES (@room, @tournament, @currency, @buyIn, false, false, false, false, 9)", connection);
            command.Parameters.AddWithValue("room", (int)Rooms.PokerStars);
            command.Parameters.AddWithValue("tournament", tournamentId);
            command.Parameters.AddWithValue("currency", (int)Currencies.Dollar);
            command.Parameters.AddWithValue("buyIn", buyIn);
            command.ExecuteNonQuery();
        }

        private static PlayerTournamentSummary Summary(int tournamentId, float prize, DateTime start)
        {
            return new PlayerTournamentSummary { TournamentId = tournamentId, Prize = prize, HandsCount = 10, DateStart = start, DateEnd = start.AddMinutes(90) };
        }

        [Fact]
        public void TournamentWinGraphAddsUpTheNetWonOfTheStoredTournamentsInTheOrderTheyStarted()
        {
            using var database = new TestDatabase();
            StoreTournament(1, 10);
            StoreTournament(2, 20);

            // The repository is fully loaded before it is registered and before the view model is
            // built.
            var repository = new TournamentInfoRepository();
            repository.StartLoading();
            repository.WaitUntilLoadedAsync().Wait();
            Workflow.RegisterInstance(repository);

            var start = new DateTime(2026, 3, 1, 18, 0, 0);
            // The summaries arrive out of start order. Net won is prize minus buy-in: 50 - 10 = 40
            // for tournament 1 and 0 - 20 = -20 for tournament 2.
            var viewModel = new TournamentsWinGraphReportViewModel(new List<PlayerTournamentSummary>
            {
                Summary(2, 0, start.AddDays(1)),
                Summary(1, 50, start),
                Summary(3, 1000, start.AddDays(2)), // never stored, so left out
            }, Currencies.Dollar);
            viewModel.Load();

            // The graph accumulates in start order: 40, then 40 - 20 = 20.
            Assert.Equal(new[] { 40d, 20d }, viewModel.NetWonGraph);
            // Two tournaments of 90 minutes each make three hours.
            Assert.Equal((2, 20d, TimeSpan.FromHours(3)), (viewModel.Summary.TournamentsCount, viewModel.Summary.NetWon, viewModel.Summary.TimePlayed));
            // ROI is the mean of +400 % and -100 %.
            Assert.Equal(150d, viewModel.Summary.RoiInPercents, 6);
        }
    }
}
