/*
 * Cache of player statistics whose items start empty and are marked partial instead of being read
 * from the database. They are written together by FlushAllItems through SavePsdCachePartialCopyIn.
 * Saving a single item is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Import;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class PsdPartialCache : PsdCache
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PlayersStatisticsData LoadItem(NicknameRoom player)
        {
            // No database read happens here; the result is a blank item flagged as partial.
            var psdCache = new PlayersStatisticsData { Player = player, IsPartial = true };
            return psdCache;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SavePsd(PlayersStatisticsData psd)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FlushAllItems()
        {
            List<PlayersStatisticsData> cashedItemsCopy;
            // The snapshot and clear happen under one lock, so items added during the write go
            // into the next flush.
            lock (CachedItems)
            {
                cashedItemsCopy = CachedItems.Values.ToList();
                CachedItems.Clear();
            }
            var idImportSession = IdHelper.GenerateUniqueId();

            var s = new SavePsdCachePartialCopyIn();

            try
            {
                for (var i = 0; i < cashedItemsCopy.Count; i++)
                {
                    LogSessions.Main.IncCounter($"SavedPsd tot = {cashedItemsCopy.Count}, {idImportSession}");
                    var psdCache = cashedItemsCopy[i];
                    // Releasing the slot lets each written item be collected during a long flush.
                    cashedItemsCopy[i] = null;
                    // Locking the item keeps other threads from changing it while it is written.
                    lock (psdCache)
                    {
                        s.Write(psdCache);
                    }
                }

            }
            finally
            {
                // Disposal runs even if Write throws, but items already removed from the cache are
                // not put back.
                if (s != null)
                {
                    ((IDisposable)s).Dispose();
                }
            }
        }

    }
}
