// Stand-in for Prism's collection extensions (Microsoft.Practices.Prism.CollectionExtensions).
using System.Collections.Generic;

namespace Microsoft.Practices.Prism
{
	public static class CollectionExtensions
	{
		public static ICollection<T> AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			foreach (var item in items)
				collection.Add(item);
			return collection;
		}
	}
}
