/*
 * Keeps a per-room in-memory set of game numbers to decide whether a hand has already been
 * imported. The constructor and both reset methods fill the dictionary with one empty HashNumbers
 * per room. DoesHandsExistsInDb checks that set under a shared lock. On a miss below the set's
 * MinValue, it pulls numbers from GamenumbersDatabaseProvider into the set and checks again. A
 * number still absent is recorded and reported as new, and any failure is reported as a duplicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class CheckDuplicates
    {
        #region Fields

        /// <summary>
        /// Supplies the database game numbers used on a cache miss, and is the target of
        /// CancelCommand.
        /// </summary>
        private readonly GamenumbersDatabaseProvider gamenumDb;

        /// <summary>
        /// Must hold a key for every room value, or the indexer in DoesHandsExistsInDb throws and
        /// the hand is reported as a duplicate.
        /// </summary>
        private readonly Dictionary<Rooms, HashNumbers> cashedGamenumbers;

        private int cashSize;
        private int maxCashSize;
        /// <summary>
        /// Guards the dictionary and its sets across DoesHandsExistsInDb, Reset and ClearCache.
        /// </summary>
        private readonly object lockObject;

        #endregion

        public CheckDuplicates()
        {
            gamenumDb = new GamenumbersDatabaseProvider();
            cashedGamenumbers = new Dictionary<Rooms, HashNumbers>();
            lockObject = new object();
            InitRooms();
        }

        #region Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitRooms()
        {
            // Every integer from min to max gets a slot, including gaps between enum values;
            // values 1, 2 and 5 would give keys 1 through 5. Add throws on an existing key, so the
            // dictionary must be empty first.
            var max = EnumHelper.GetValues<Rooms>().Max(x => (int) x);
            var min = EnumHelper.GetValues<Rooms>().Min(x => (int) x);
            while (min < max + 1)
            {
                cashedGamenumbers.Add((Rooms) min, new HashNumbers());
                min++;
            }
        }

        #endregion

        #region Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // Clear alone would leave no rooms and make later lookups throw; InitRooms restores
            // them. The lock keeps a check on another import thread from reading meanwhile.
            lock (lockObject)
            {
                cashedGamenumbers.Clear();
                InitRooms();
            }
        }

        #endregion
        public int CashSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cashSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { cashSize = value; }
        }

        public int MaxCashSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return maxCashSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { maxCashSize = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DoesHandsExistsInDb(Rooms room, long gamenumber)
        {
            var returnValue = false;
            lock (lockObject)
            {
                try
                {
                    if (!cashedGamenumbers[room].Contains(gamenumber))
                    {
                        // Only numbers below the set's MinValue trigger a database read; any other
                        // uncached number is treated as new without querying.
                        if (gamenumber < cashedGamenumbers[room].MinValue)
                        {
                            AddGamenumbers(room, gamenumDb.GetGamenmbBetweenAndPrev(room, gamenumber, cashedGamenumbers[room].MinValue));
                        }

                        if (cashedGamenumbers[room].Contains(gamenumber))
                        {
                            returnValue = true;
                        }
                        else
                        {
                            // Recording the number means a second copy of the same hand in this
                            // session is caught from memory.
                            cashedGamenumbers[room].Add(gamenumber);
                            returnValue = false;
                        }
                    }
                    else
                    {
                        returnValue = true;
                    }
                }
                catch (Exception e)
                {
                    // Returning true on failure makes the caller treat the hand as already
                    // present.
                    LogSessions.Import.LogExceptionUnique("in CheckDuplicates.DoesHandsExistsInDb", e, null, Level.Warning);
                    returnValue = true;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Does the same as Reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearCache()
        {
            lock (lockObject)
            {
                cashedGamenumbers.Clear();
                InitRooms();
            }
        }

        /// <summary>
        /// Takes no lock, so it can run while DoesHandsExistsInDb holds the lock during a database
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelCommand()
        {
            gamenumDb.CancelCommand();
        }

        /// <summary>
        /// Runs inside the caller's lock. A null sequence adds nothing. An exception is logged and
        /// swallowed, so numbers added before it stay cached for the caller's recheck.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddGamenumbers(Rooms room, IEnumerable<long> gamenumbers)
        {
            try
            {
                var values = cashedGamenumbers[room];
                if (gamenumbers != null)
                {
                    foreach (var gamenumber in gamenumbers)
                    {
                        if (!values.Contains(gamenumber))
                        {
                            values.Add(gamenumber);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogSessions.Import.LogExceptionUnique("in CheckDuplicates.AddGamenumbers", e, null, Level.Warning);
            }
        }
    }
}
