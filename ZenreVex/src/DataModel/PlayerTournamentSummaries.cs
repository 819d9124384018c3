/*
 * Keeps one summary per tournament id for a player, with every access to the map taken under a
 * single lock. Hand counting, rebuy counting and result recording each find the tournament's entry
 * or create it on first sight, so these updates can arrive in any order. Only the Summaries map is
 * serialized, not the lock object. Add merges another collection into this one, inserting entries
 * it lacks and folding the rest in through the summary's own Add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.ParseAndProcess;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class PlayerTournamentSummaries
    {
        [ProtoMember(1)]
        public Dictionary<int, PlayerTournamentSummary> Summaries = new Dictionary<int, PlayerTournamentSummary>();

        /// <summary>
        /// Guards every read and write of Summaries; the readers return lists built inside the
        /// lock, so callers can enumerate them without holding it.
        /// </summary>
        readonly object summariesLock = new object();

        public PlayerTournamentSummary GetSummary(int tournamentId)
        {
            lock (summariesLock) return Summaries.GetValue(tournamentId);
        }

        public List<PlayerTournamentSummary> GetAllSummaries()
        {
            lock (summariesLock) return Summaries.Values.ToList();
        }

        public List<PlayerTournamentSummary> GetAllSummariesSorted()
        {
            lock (summariesLock) return Summaries.Values.OrderBy(x => x.DateStart).ToList();
        }

        public void IncrementRebuys(int tournamentId, int rebuysCount)
        {
            lock (summariesLock)
            {
                if (Summaries.TryGetValue(tournamentId, out var summary))
                {
                    summary.RebuysCount += (short)rebuysCount;
                }
                else
                {
                    Summaries.Add(tournamentId, new PlayerTournamentSummary
                    {
                        TournamentId = tournamentId,
                        RebuysCount = (short)rebuysCount
                    });
                }
            }
        }

        public void UpdateSummary(int tournamentId, double prize, int place, double bounty)
        {
            lock (summariesLock)
            {
                if (Summaries.TryGetValue(tournamentId, out PlayerTournamentSummary summary))
                {
                    // A place of 0 is taken as unknown and leaves any recorded place untouched.
                    if (place != 0)
                        summary.Place = place;

                    // Bounty goes into the same Prize total as the prize: with Prize 10, a call
                    // with prize 5 and bounty 2 leaves 17, matching the prize + bounty used for a
                    // new entry.
                    if (!prize.IsAlmostZero())
                        summary.Prize += (float)prize;

                    if (!bounty.IsAlmostZero())
                        summary.Prize += (float)bounty;
                }
                else
                    Summaries.Add(tournamentId, new PlayerTournamentSummary
                    {
                        TournamentId = tournamentId,
                        Place = place,

                        Prize = (float)(prize + bounty)
                    });
            }
        }

        public void UpdateHandsCountAndDates(Hand hand)
        {
            lock (summariesLock)
            {
                if (Summaries.TryGetValue(hand.TournamentInfo.TournamentId, out PlayerTournamentSummary summary))
                {
                    summary.HandsCount++;

                    // A default DateStart means no hand has set it yet, so it is replaced outright
                    // rather than compared with the default value; DateEnd needs no such check
                    // because a default DateTime is the earliest possible value.
                    summary.DateStart = summary.DateStart != default(DateTime)
                        ? DateTimeHelper.Min(summary.DateStart, hand.DatePlayed)
                        : hand.DatePlayed;

                    summary.DateEnd = DateTimeHelper.Max(summary.DateEnd, hand.DatePlayed);
                }
                else
                    Summaries.Add(hand.TournamentInfo.TournamentId, new PlayerTournamentSummary
                    {
                        TournamentId = hand.TournamentInfo.TournamentId,
                        HandsCount = 1,
                        DateStart = hand.DatePlayed,
                        DateEnd = hand.DatePlayed
                    });
            }
        }

        /// <summary>
        /// GetSummary re-enters the same lock on this thread, which C# lock allows. Only this
        /// collection's lock is taken, and entries missing here are inserted as given.
        /// </summary>
        public void Add(PlayerTournamentSummaries summaries)
        {
            lock (summariesLock)
            {
                foreach (var summary in summaries.Summaries.Values)
                {
                    var localsummary = GetSummary(summary.TournamentId);

                    if (localsummary == null)
                        Summaries.Add(summary.TournamentId, summary);
                    else
                        localsummary.Add(summary);
                }
            }
        }
    }
}
