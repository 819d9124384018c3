using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// Cases and opportunities of a stat over one period of days. StartDate and EndDate are date
    /// hashes (see DateExtensions).
    /// </summary>
    [ProtoContract]
    public class StatDataPeriodical
    {
        [ProtoMember(1)]
        public ushort Cases;
        [ProtoMember(2)]
        public ushort Opps;
        [ProtoMember(3)]
        public ushort StartDate;
        [ProtoMember(4)]
        public ushort EndDate;

        /// <summary>
        /// Adds the counts of another period; the dates stay as they are.
        /// </summary>
        public StatDataPeriodical AddData(StatDataPeriodical statData)
        {
            Cases += statData.Cases;
            Opps += statData.Opps;
            return this;
        }

        public StatDataPeriodical Clone()
        {
            return new StatDataPeriodical
            {
                Cases = Cases,
                Opps = Opps,
                StartDate = StartDate,
                EndDate = EndDate
            };
        }
    }
}
