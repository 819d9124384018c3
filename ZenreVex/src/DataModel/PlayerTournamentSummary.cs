using System;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// The ProtoMember numbers are the wire tags; renumbering one makes earlier serialized data
    /// load into the wrong property.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class PlayerTournamentSummary
    {
        [ProtoBuf.ProtoMember(1)]
        public int TournamentId { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Place { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public float Prize { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public short RebuysCount { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public DateTime DateStart { get; set; }
        [ProtoBuf.ProtoMember(7)]
        public DateTime DateEnd { get; set; }
        [ProtoBuf.ProtoMember(8)]
        public short HandsCount { get; set; }

        /// <summary>
        /// Negative if DateEnd precedes DateStart; with both dates unset it is zero.
        /// </summary>
        public TimeSpan Duration => DateEnd - DateStart;

        public double? NetWon(Poker.TournamentInfo info)
        {
            if (info.BuyIn == null)
                return null;

            // Example: prize 100, buy-in 20 and two rebuys of 10 give 100 - 20 - 20 = 60.
            var gain = this.Prize - info.BuyIn;
            var rebuy = this.RebuysCount * info.RebuyAmount;

            return gain - rebuy;
        }

        public double? NetWonInDollar(Poker.TournamentInfo info)
        {
            // Dollar tournaments need no conversion, so the net figure is returned as is.
            if (info.Currency == Poker.Currencies.Dollar)
                return NetWon(info);

            if (info.BuyIn == null)
                return null;

            var netWon = this.NetWon(info);
            return netWon.Value.ToDollar(info.Currency);
        }

        public double? TotalMoneyInvested(Poker.TournamentInfo info)
        {
            double? res, rebuy;

            if (info.BuyIn == null)
                return null;

            res = info.BuyIn;
            var rebuyCount = this.RebuysCount;

            rebuy = rebuyCount * info.RebuyAmount;

            if (res == null || rebuy == null)
                return null;

            return res.Value + rebuy.Value;
        }

        public double? TotalMoneyInvestedInDollar(Poker.TournamentInfo info)
        {
            if (info.BuyIn == null)
                return null;

            var totalMoneyInvested = this.TotalMoneyInvested(info);
            return totalMoneyInvested?.ToDollar(info.Currency);
        }

        public void Add(PlayerTournamentSummary summary)
        {
            // Only records of the same tournament may merge; a mismatch throws instead of mixing
            // two results.
            if (summary.TournamentId != this.TournamentId)
                throw new InvalidOperationException($"Trying to union two {nameof(PlayerTournamentSummary)} with different {nameof(TournamentId)} : {this.TournamentId}, {summary.TournamentId}");

            // An unset start date, as in a record made from a rebuy or a result alone, is the
            // default DateTime, which would always win Min; the other record's start is kept.
            this.DateStart = this.DateStart == default(DateTime) || summary.DateStart == default(DateTime)
                ? DateTimeHelper.Max(this.DateStart, summary.DateStart)
                : DateTimeHelper.Min(this.DateStart, summary.DateStart);
            // The end is the later of the two dates, while prize, place, rebuys and hands are
            // summed.
            this.DateEnd = DateTimeHelper.Max(this.DateEnd, summary.DateEnd);
            this.Prize += summary.Prize;
            this.Place += summary.Place;
            this.RebuysCount += summary.RebuysCount;
            this.HandsCount += summary.HandsCount;
        }
    }
}
