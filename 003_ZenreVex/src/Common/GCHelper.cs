using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    /// <summary>
    /// The class of the first commit's Common/ApplicationSupport.cs, which stays out of the build
    /// until its other types exist; delete this file when that file comes in.
    /// </summary>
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
