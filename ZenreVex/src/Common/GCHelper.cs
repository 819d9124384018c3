using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    public class GCHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CollectAndLog()
        {
            LogSessions.Main.LogMessage("GC.ApproachManual");
            // A forced collection of all generations; the counts logged afterwards are cumulative
            // since process start.
            GC.Collect();
            LogSessions.Main.LogMessage($"GC.CompletedManual: gen1 = {GC.CollectionCount(1)}, gen2 = {GC.CollectionCount(2)}, gen3 = {GC.CollectionCount(3)}");
        }
    }
}
