/*
 * Holds one point of a cumulative win graph: totals of hands, winnings split by showdown, all-in
 * EV, big-blind amounts and time played up to a date. Subtracting two points gives a
 * WinGraphVector with the change between them, and a vector or another point can be added onto a
 * point, which is changed in place and returned. The conversions do not all carry the same fields:
 * the big-blind totals pass through subtraction, ToVector and adding a point, but not through
 * FromWinGraphVector or adding a vector.
 */
using System;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    public class WinGraphPoint
    {
        [ProtoMember(1)]
        public DateTime Date;
        [ProtoMember(2)]
        public int HandsCount;
        [ProtoMember(3)]
        public double AmountWon;
        [ProtoMember(4)]
        public double AmountWonAtSD;
        [ProtoMember(5)]
        public double AmountWonWithoutSD;
        [ProtoMember(6)]
        public double AllinEV;
        [ProtoMember(7)]
        public double AmountWonInBB;
        [ProtoMember(8)]
        public double AmountWonAtSDInBB;
        [ProtoMember(9)]
        public double AmountWonWithoutSDInBB;
        [ProtoMember(10)]
        public double AllinEVInBB;
        [ProtoMember(11)]
        public double AverageTablesCount;
        [ProtoMember(12)]
        public TimeSpan TimePlayed;

        /// <summary>
        /// Builds a point at the given date from a vector's raw totals. The four InBB fields and
        /// AverageTablesCount stay at zero.
        /// </summary>
        public static WinGraphPoint FromWinGraphVector(WinGraphVector vector, DateTime date)
        {
            return new WinGraphPoint
            {
                Date = date,
                HandsCount = vector.HandsCount,
                AmountWon = vector.AmountWon,
                AmountWonAtSD = vector.AmountWonAtSD,
                AmountWonWithoutSD = vector.AmountWonWithoutSD,
                AllinEV = vector.AllinEV,
                TimePlayed = vector.TimePlayed
            };
        }

        /// <summary>
        /// Subtracts field by field, so point1 is the later point. For example, hand counts 150 and
        /// 100 give a vector with HandsCount 50, and Period is the gap between the two dates.
        /// </summary>
        public static WinGraphVector operator -(WinGraphPoint point1, WinGraphPoint point2)
        {
            WinGraphVector vector = new WinGraphVector
            {
                Period = point1.Date - point2.Date,
                HandsCount = point1.HandsCount - point2.HandsCount,
                AmountWon = point1.AmountWon - point2.AmountWon,
                AmountWonAtSD = point1.AmountWonAtSD - point2.AmountWonAtSD,
                AmountWonWithoutSD = point1.AmountWonWithoutSD - point2.AmountWonWithoutSD,
                AllinEV = point1.AllinEV - point2.AllinEV,
                AmountWonInBB = point1.AmountWonInBB - point2.AmountWonInBB,
                AmountWonAtSDInBB = point1.AmountWonAtSDInBB - point2.AmountWonAtSDInBB,
                AmountWonWithoutSDInBB = point1.AmountWonWithoutSDInBB - point2.AmountWonWithoutSDInBB,
                AllinEVInBB = point1.AllinEVInBB - point2.AllinEVInBB,
                TimePlayed = point1.TimePlayed - point2.TimePlayed
            };

            return vector;
        }

        /// <summary>
        /// Adds only the raw-currency totals, the hand count and the time played. The InBB fields,
        /// Date and AverageTablesCount are left unchanged.
        /// </summary>
        public WinGraphPoint Add(WinGraphVector vector)
        {
            HandsCount += vector.HandsCount;
            AmountWon += vector.AmountWon;
            AllinEV += vector.AllinEV;
            AmountWonAtSD += vector.AmountWonAtSD;
            AmountWonWithoutSD += vector.AmountWonWithoutSD;
            TimePlayed += vector.TimePlayed;
            return this;
        }

        /// <summary>
        /// Adds every total, including the InBB ones, but keeps this point's Date and
        /// AverageTablesCount.
        /// </summary>
        public WinGraphPoint Add(WinGraphPoint point)
        {
            HandsCount += point.HandsCount;
            AmountWon += point.AmountWon;
            AllinEV += point.AllinEV;
            AmountWonAtSD += point.AmountWonAtSD;
            AmountWonWithoutSD += point.AmountWonWithoutSD;
            AmountWonInBB += point.AmountWonInBB;
            AllinEVInBB += point.AllinEVInBB;
            AmountWonAtSDInBB += point.AmountWonAtSDInBB;
            AmountWonWithoutSDInBB += point.AmountWonWithoutSDInBB;
            TimePlayed += point.TimePlayed;
            return this;
        }

        /// <summary>
        /// Copies all ten totals into a new vector. Period is not set here, and Date and
        /// AverageTablesCount are not carried over.
        /// </summary>
        public WinGraphVector ToVector()
        {
            WinGraphVector vector = new WinGraphVector();

            vector.AmountWon = AmountWon;
            vector.AllinEV = AllinEV;
            vector.AmountWonAtSD = AmountWonAtSD;
            vector.AmountWonWithoutSD = AmountWonWithoutSD;
            vector.AllinEVInBB = AllinEVInBB;
            vector.AmountWonInBB = AmountWonInBB;
            vector.AmountWonWithoutSDInBB = AmountWonWithoutSDInBB;
            vector.AmountWonAtSDInBB = AmountWonAtSDInBB;
            vector.TimePlayed = TimePlayed;
            vector.HandsCount = HandsCount;

            return vector;
        }
    }
}
