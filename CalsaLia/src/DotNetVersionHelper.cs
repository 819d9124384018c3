using System;

namespace CalsaLia
{
    /// <summary>
    /// Whether the runtime is new enough for the program.
    /// </summary>
    public static class DotNetVersionHelper
    {
        /// <summary>
        /// .NET Framework 4.6 reports runtime version 4.0.30319.42000; every later runtime reports
        /// a higher one.
        /// </summary>
        public static bool Is46RCOrHigher()
        {
            return Environment.Version >= new Version(4, 0, 30319, 42000);
        }
    }
}
