/*
 * Lists filter ids to import; popups are included unless false is passed.
 */
using System.Collections.Generic;

namespace ZenreVex.Model.Interfaces
{
    public interface IHasFiltersToImport
	{
		IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true);
	}
}
