/*
 * Keeps viewed entities with the most recent last by moving each added one to the end.
 * ViewedEntities must be assigned before use, since nothing here creates it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.FilterEditor
{
	public class ViewedMultiEntitiesProvider<T>
	{
		public List<T> ViewedEntities;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddCustomFilterToViewedList(T obj)
		{
			ViewedEntities.RemoveIfExists(obj);
			ViewedEntities.Add(obj);
		}
	}
}
