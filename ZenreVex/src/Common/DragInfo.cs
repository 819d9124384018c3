/*
 * Carries drag data keyed by type, plus the point where it was dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
	public class DragInfo
	{
		public Dictionary<Type, object> Datas = new Dictionary<Type, object>();

		public Point DropPoint;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T GetData<T>()
		{
			// Returns the first value assignable to T rather than looking up typeof(T), so a
			// derived instance satisfies a base T; no match yields a null value.
			return (T)Datas.FirstOrDefault(kv => kv.Value is T).Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DragInfo AddData<T>(T data)
		{
			Datas.AddOrSet(typeof(T), data);
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddDataAndCast(Object data)
		{
			if (data != null)
			{
				// Keyed by runtime type, unlike AddData's compile-time T; null is skipped.
				Datas.AddOrSet(data.GetType(), data);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<IDependsOnDropTarget> GetDatasDependantOnDropTarget()
		{
			return Datas.Values.OfType<IDependsOnDropTarget>();
		}
	}
}
