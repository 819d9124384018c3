/*
 * Collects a player's report hands in two sorted sets, one for cash games and one for tourneys,
 * which protobuf-net serializes as members 1 and 2. Each merge method takes this instance's lock
 * before touching either set. The bulk-adding methods return this, so calls can be chained.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class PlayerReportData
    {
        [ProtoMember(1)]
        public SortedSet<ReportHandData> CashDatas = new SortedSet<ReportHandData>();
        [ProtoMember(2)]
        public SortedSet<ReportHandData> TourneysDatas = new SortedSet<ReportHandData>();

        /// <summary>
        /// Guards both sets. It has no ProtoMember attribute, so protobuf-net does not write it.
        /// </summary>
        public object LockObject = new object();

        /// <summary>
        /// Unions the other report's sets into this one's sets, and only this instance's lock is
        /// taken. Hands the set already holds as equal under its ordering are kept once, and a null
        /// argument leaves this unchanged.
        /// </summary>
        public PlayerReportData Add(PlayerReportData reportData)
        {
            lock (LockObject)
            {
                if (reportData != null)
                {
                    CashDatas.UnionWith(reportData.CashDatas);
                    TourneysDatas.UnionWith(reportData.TourneysDatas);
                }

                return this;
            }
        }

        public PlayerReportData AddCashData(List<ReportHandData> reportHandDatas)
        {
            lock (LockObject)
            {
                if (reportHandDatas != null)
                {
                    CashDatas.UnionWith(reportHandDatas);
                }

                return this;
            }
        }

        public PlayerReportData AddTourneyData(List<ReportHandData> reportHandDatas)
        {
            lock (LockObject)
            {
                if (reportHandDatas != null)
                {
                    TourneysDatas.UnionWith(reportHandDatas);
                }

                return this;
            }
        }

        /// <summary>
        /// Sends a single hand to one set by its IsTourney flag, so a hand is never stored in both
        /// sets.
        /// </summary>
        public void Add(ReportHandData reportHandData)
        {
            lock (LockObject)
            {
                if (reportHandData.IsTourney)
                {
                    TourneysDatas.Add(reportHandData);
                }
                else
                {
                    CashDatas.Add(reportHandData);
                }
            }
        }
    }
}
