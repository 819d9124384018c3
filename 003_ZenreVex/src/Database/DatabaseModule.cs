using System.Threading.Tasks;
using Common;

namespace ZenreVex.Database
{
    public class DatabaseModule
    {
        /// <summary>
        /// Registers the shared statistics cache and repositories, and starts loading the players
        /// and their base stats in the background.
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

            Task.Run(playersRepository.Load);
            playersBaseStatsRepository.StartLoading();
            tournamentInfoRepository.StartLoading();
        }
    }
}
