using System;
using System.Collections.Generic;
using ZenreVex.Database;

namespace ZenreVex.Import
{
    /// <summary>
    /// Reads hand histories from another tracker's database.
    /// </summary>
    public interface ISideTrackerDbService
    {
        DatabaseTypes DatabaseType { get; }

        /// <summary>
        /// The texts of the hands played on or after the date.
        /// </summary>
        IEnumerable<string> GetAllHands(DateTime minDatePlayed);
    }
}
