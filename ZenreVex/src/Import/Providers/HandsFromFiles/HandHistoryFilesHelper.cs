/*
 * Decides whether a path looks like a hand history file.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.Import.Providers.HandsFromFiles
{
    public class HandHistoryFilesHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasHandHistoryFileExtension(string file)
        {
            // The match is case-sensitive, so "a.TXT" returns false, and a null path throws.
            return file.EndsWith(".txt") || file.EndsWith(".xml");
        }
    }
}
