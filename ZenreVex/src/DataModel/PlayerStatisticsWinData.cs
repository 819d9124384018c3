/*
 * Holds running win totals for a player over a set of hands, both in main-currency money and in
 * big blinds, each with an all-in adjusted counterpart. FromPlayerInHand builds a one-hand record,
 * and Add folds records into a running total. WinRate and EvWinRate derive per-100-hand rates from
 * the big-blind totals and the hand count. Only the six tagged properties go through protobuf; the
 * two rates are recomputed from them after reading.
 */
using System.Diagnostics;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.ParseAndProcess;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class PlayerStatisticsWinData
    {
        /// <summary>
        /// Money won over all counted hands, already converted to the main currency by
        /// FromPlayerInHand.
        /// </summary>
        private double netWon;

        /// <summary>
        /// Net winnings minus each hand's all-in difference, in main currency.
        /// </summary>
        private double allinEv;

        private double netWonFromHero;

        /// <summary>
        /// The big-blind totals are built from unconverted hand-currency amounts and are the inputs
        /// of both rate properties.
        /// </summary>
        private double netWonInBB;

        private double allinEvInBB;

        /// <summary>
        /// Number of hands summed, and the divisor of both rates.
        /// </summary>
        private int handsCount;

        /// <summary>
        /// Protobuf tag numbers identify stored fields, so changing or reusing one makes previously
        /// saved data load into the wrong property.
        /// </summary>
        [ProtoMember(1)]
        public double NetWon
        {
            [DebuggerStepThrough]
            get
            {
                return this.netWon;
            }
            [DebuggerStepThrough]
            set
            {
                this.netWon = value;
            }
        }

        [ProtoMember(2)]
        public double AllinEv
        {
            [DebuggerStepThrough]
            get
            {
                return this.allinEv;
            }
            [DebuggerStepThrough]
            set
            {
                this.allinEv = value;
            }
        }

        [ProtoMember(3)]
        public double NetWonFromHero
        {
            [DebuggerStepThrough]
            get
            {
                return this.netWonFromHero;
            }
            [DebuggerStepThrough]
            set
            {
                this.netWonFromHero = value;
            }
        }

        [ProtoMember(4)]
        public double NetWonInBB
        {
            [DebuggerStepThrough]
            get
            {
                return this.netWonInBB;
            }
            [DebuggerStepThrough]
            set
            {
                this.netWonInBB = value;
            }
        }

        [ProtoMember(5)]
        public double AllinEvInBB
        {
            [DebuggerStepThrough]
            get
            {
                return this.allinEvInBB;
            }
            [DebuggerStepThrough]
            set
            {
                this.allinEvInBB = value;
            }
        }

        [ProtoMember(6)]
        public int HandsCount
        {
            [DebuggerStepThrough]
            get
            {
                return this.handsCount;
            }
            [DebuggerStepThrough]
            set
            {
                this.handsCount = value;
            }
        }

        /// <summary>
        /// Big blinds won per 100 hands: 15 BB over 300 hands gives 15 * 100 / 300 = 5. With no
        /// hands it returns 0 instead of dividing by zero.
        /// </summary>
        public double WinRate
        {
            [DebuggerStepThrough]
            get
            {
                if (this.HandsCount > 0)
                {
                    return this.NetWonInBB * 100 / this.HandsCount;
                }

                return 0;
            }
        }

        /// <summary>
        /// Same per-100 scaling as WinRate, applied to the all-in adjusted big-blind total.
        /// </summary>
        public double EvWinRate
        {
            [DebuggerStepThrough]
            get
            {
                if (this.HandsCount > 0)
                {
                    return this.AllinEvInBB * 100 / this.HandsCount;
                }

                return 0;
            }
        }

        /// <summary>
        /// Sums every stored field, so merging records of 10 and 20 hands gives 30 hands and rates
        /// weighted by those counts. The data argument must not be null, because its members are
        /// read directly.
        /// </summary>
        [DebuggerStepThrough]
        public void Add(PlayerStatisticsWinData data)
        {
            this.NetWon += data.NetWon;
            this.AllinEv += data.AllinEv;
            this.NetWonFromHero += data.NetWonFromHero;
            this.NetWonInBB += data.NetWonInBB;
            this.AllinEvInBB += data.AllinEvInBB;
            this.HandsCount += data.HandsCount;
        }
        /// <summary>
        /// Builds a one-hand record. Money fields are converted from the hand's currency to the
        /// main currency. The big-blind fields divide the raw hand-currency amounts by the hand's
        /// big blind, so they need no conversion. Example: won 4.00, all-in difference 1.50 and big
        /// blind 0.50 give NetWonInBB 8 and AllinEvInBB 5.
        /// </summary>
        [DebuggerStepThrough]
        public static PlayerStatisticsWinData FromPlayerInHand(PlayerInHand player, Hand hand)
        {
            double num;

            // Converted once and reused for NetWon and as the base of AllinEv.
            num = player.AmountWonInHand.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency);
            return new PlayerStatisticsWinData
            {
                HandsCount = 1,
                NetWon = num,
                AllinEv =
                    num -
                    player.AllInEvDiff.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
                NetWonFromHero = player.AmountWonFromHero.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
                NetWonInBB = player.AmountWonInHand / hand.BBAmount,
                AllinEvInBB = (player.AmountWonInHand - player.AllInEvDiff) / hand.BBAmount
            };
        }
    }
}
