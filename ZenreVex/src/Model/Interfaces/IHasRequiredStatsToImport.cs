/*
 * Lists the required-stat values an object needs to import.
 */
using System.Collections.Generic;

namespace ZenreVex.Model.Interfaces
{
    public interface IHasRequiredStatsToImport
	{
		IEnumerable<RequiredStats> GetRequiredStatsToImport();
	}
}
