using System;

namespace ZenreVex.Database
{
    /// <summary>
    /// The other trackers whose databases hands can be imported from.
    /// </summary>
    [Flags]
    public enum DatabaseTypes
    {
        HM1 = 1,
        HM2 = 2,
        PT4 = 4
    }
}
