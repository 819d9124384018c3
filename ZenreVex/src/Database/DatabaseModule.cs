using System.Threading.Tasks;
using Common;

namespace ZenreVex.Database
{
    public class DatabaseModule
    {
        /// <summary>
        /// Registers the shared statistics cache and repositories, and starts loading the players
        /// and their base stats in the background, announcing PlayersLoaded when both are in.
        /// </summary>
        public void Initialize()
        {
            var playersRepository = new PlayersRepository();
            var playersBaseStatsRepository = new PlayersBaseStatsRepository();

            Workflow.RegisterInstance(new PsdCache());
            Workflow.RegisterInstance(playersRepository);
            Workflow.RegisterInstance(playersBaseStatsRepository);
            var tournamentInfoRepository = new TournamentInfoRepository();
            Workflow.RegisterInstance(tournamentInfoRepository);

            playersBaseStatsRepository.StartLoading();
            tournamentInfoRepository.StartLoading();
            Task.Run(() =>
            {
                playersRepository.Load();
                playersBaseStatsRepository.WaitLoadingPlayers();
                Workflow.EventAggregator.GetEvent<PlayersLoaded>().Publish(null);
            });
        }
    }
}
