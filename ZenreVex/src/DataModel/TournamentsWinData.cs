/*
 * Accumulates a player's tournament prizes, buy-ins and an average return on investment, and
 * merges such accumulators. Roi is the mean of per-tournament returns (prize − buy-in) / buy-in
 * over CompletedTournamentsCount, so each update rebuilds the return sum as Roi × count, changes
 * it and divides again. Bounties and rebuys adjust the totals after a tournament is counted.
 */
using System;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class TournamentsWinData
    {
        [ProtoMember(1)]
        public double Prizes
        {
            get;
            private set;
        }

        [ProtoMember(3)]
        public double BuyIns
        {
            get;
            private set;
        }

        [ProtoMember(4)]
        public int CompletedTournamentsCount
        {
            get;
            private set;
        }

        [ProtoMember(5)]
        public int HandsCount {
            get;
            set;
        }

        [ProtoMember(6)]
        public double Roi
        {
            get;
            private set;
        }

        /// <summary>
        /// Not serialized; read from the global configuration on each access.
        /// </summary>
        public Currencies Currency => ConfigCurrencies.I.MainCurrency;

        /// <summary>
        /// A NaN Roi, as records stored by older versions may hold, is shown as 0 percent.
        /// </summary>
        public double RoiInPercents =>
            double.IsNaN(Roi) ? 0 : Roi * 100;

        public double NetWon => Prizes - BuyIns;

        public void OnFinishedTournament(double prize, double buyInSum)
        {
            // A tournament without a positive buy-in still raises the count but adds nothing to
            // the totals or the return sum. Example: Roi 0.5 over 2 tournaments, then prize 30 on
            // buy-in 10 gives (0.5 × 2 + 2) / 3 = 1.0.
            var completedTournamentsCount = CompletedTournamentsCount;

            if (buyInSum > 0)
            {
                Prizes += prize;
                BuyIns += buyInSum;

                Roi = (Roi * CompletedTournamentsCount + (prize - buyInSum) / buyInSum) / (CompletedTournamentsCount + 1);
            }

            CompletedTournamentsCount = completedTournamentsCount + 1;
        }

        public void AddBounty(double bounty, double buyIn)
        {
            if (buyIn > 0)
            {
                Prizes += bounty;

                // The bounty adds bounty / buyIn to the return sum without adding a tournament:
                // Roi 1.0 over 2, bounty 5 on buy-in 10 gives (2 + 0.5) / 2 = 1.25.
                if (CompletedTournamentsCount > 0)
                    Roi = (Roi * CompletedTournamentsCount + bounty / buyIn) / CompletedTournamentsCount;
            }
        }

        public void OnDidRebuy(double buyIn)
        {
            if (buyIn > 0)
            {
                BuyIns += buyIn;

                // Subtracts 1 from the return sum whatever the rebuy amount: Roi 1.25 over 2
                // becomes (2.5 − 1) / 2 = 0.75.
                if (CompletedTournamentsCount > 0)
                    Roi = (Roi * CompletedTournamentsCount - 1) / CompletedTournamentsCount;
            }
        }

        public void Add(TournamentsWinData data)
        {
            if (data.BuyIns > 0)
            {
                Prizes += data.Prizes;
                BuyIns += data.BuyIns;

                // Weights each side's Roi by its count: Roi 1.0 over 3 merged with 0.0 over 1
                // gives 0.75. Counts and hands are summed even when the other side has no buy-ins.
                if (CompletedTournamentsCount + data.CompletedTournamentsCount > 0)
                    Roi = (Roi * CompletedTournamentsCount + data.Roi * data.CompletedTournamentsCount) / (CompletedTournamentsCount + data.CompletedTournamentsCount);
            }
            CompletedTournamentsCount += data.CompletedTournamentsCount;
            HandsCount += data.HandsCount;
        }

        public TournamentsWinData Add(PlayerTournamentSummary summary, TournamentInfo tournamentInfo,
            Currencies currency)
        {
            if (summary == null) throw new ArgumentNullException(nameof(summary));
            if (tournamentInfo == null) throw new ArgumentNullException(nameof(tournamentInfo));

            // Amounts are converted from the tournament's currency to the requested one; a null
            // invested amount becomes 0, which counts the tournament and its hands but skips the
            // money totals and Roi.
            var prize = summary.Prize.ConvertCurrencies(tournamentInfo.Currency, currency);
            var totalMoneyInvested = summary.TotalMoneyInvested(tournamentInfo);
            var buyIn = (totalMoneyInvested ?? 0).ConvertCurrencies(tournamentInfo.Currency, currency);

            var completed = CompletedTournamentsCount;
            CompletedTournamentsCount++;
            HandsCount += summary.HandsCount;

            if (buyIn > 0)
            {
                Prizes += prize;
                BuyIns += buyIn;

                Roi = (Roi * completed + (prize - buyIn) / buyIn) / (completed + 1);
            }

            return this;
        }
    }
}
