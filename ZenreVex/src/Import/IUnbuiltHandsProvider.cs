using System;
using System.Collections.Generic;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
    /// <summary>
    /// The imported hands whose statistics are not built yet. The dated overloads take only hands
    /// played on or after the date.
    /// </summary>
    public interface IUnbuiltHandsProvider
    {
        int GetUnbuiltHandsCount();
        int GetUnbuiltHandsCount(DateTime minDatePlayed);

        /// <summary>
        /// Parsed and processed as they are read, in the order they were imported.
        /// </summary>
        IEnumerable<Hand> GetUnbuiltHands();
        IEnumerable<Hand> GetUnbuiltHands(DateTime minDatePlayed);

        bool HasUnbuiltHands();
        bool HasBuiltHands();

        /// <summary>
        /// Marks as built every hand imported up to the one with the id, those a dated build
        /// passed over included.
        /// </summary>
        void SetHandsBuilt(int maxHandId);
    }
}
