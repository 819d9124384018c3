using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common
{
    public static class EnumerableExtensions
    {
        public static string AggregateToStr<T>(this IEnumerable<T> items, string separator = ", ")
        {
            return string.Join(separator, items);
        }

        public static string AggregateToStr<T>(this IEnumerable<T> items, Func<T, string> toString, string separator = ", ")
        {
            return string.Join(separator, items.Select(toString));
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items.ToList())
                action(item);
        }

        public static List<TResult> ToList<T, TResult>(this IEnumerable<T> items, Func<T, TResult> selector)
        {
            return items.Select(selector).ToList();
        }

        /// <summary>
        /// Removes every item that matches.
        /// </summary>
        public static void Remove<T>(this List<T> list, Predicate<T> match)
        {
            list.RemoveAll(match);
        }

        /// <summary>
        /// Removes every item that matches.
        /// </summary>
        public static void Remove<T>(this Collection<T> collection, Func<T, bool> match)
        {
            collection.Where(match).ToList().ForEach(a => collection.Remove(a));
        }

        /// <summary>
        /// The item before the last one.
        /// </summary>
        public static T PrevLast<T>(this IList<T> items)
        {
            return items[items.Count - 2];
        }

        /// <summary>
        /// The largest value, or the default when there are no items.
        /// </summary>
        public static TResult MaxOrDefault<T, TResult>(this IEnumerable<T> items, Func<T, TResult> selector)
        {
            return items.Any() ? items.Max(selector) : default(TResult);
        }

        /// <summary>
        /// At least count items match; stops counting once there are enough.
        /// </summary>
        public static bool CountAtLeast<T>(this IEnumerable<T> items, int count, Func<T, bool> match)
        {
            return items.Where(match).Take(count).Count() == count;
        }

        public static IEnumerable<T> NotNull<T>(this IEnumerable<T> items)
        {
            return items.Where(x => x != null);
        }

        public static IEnumerable<T> NotEqual<T>(this IEnumerable<T> items, T value)
        {
            return items.Where(x => !EqualityComparer<T>.Default.Equals(x, value));
        }

        /// <summary>
        /// Sorts the list in place by the key, ascending.
        /// </summary>
        public static void SortBy<T, TKey>(this List<T> list, Func<T, TKey> key)
        {
            list.Sort((a, b) => Comparer<TKey>.Default.Compare(key(a), key(b)));
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }

        public static ObservableCollection<TResult> ToObservableCollection<T, TResult>(this IEnumerable<T> items, Func<T, TResult> selector)
        {
            return new ObservableCollection<TResult>(items.Select(selector));
        }

        /// <summary>
        /// The item with the smallest value, the first of equal ones; default when there are no
        /// items.
        /// </summary>
        public static T WithMinValue<T, TValue>(this IEnumerable<T> items, Func<T, TValue> value)
        {
            return items.OrderBy(value).FirstOrDefault();
        }

        /// <summary>
        /// The item with the largest value, the first of equal ones; default when there are no
        /// items.
        /// </summary>
        public static T WithMaxValue<T, TValue>(this IEnumerable<T> items, Func<T, TValue> value)
        {
            return items.OrderByDescending(value).FirstOrDefault();
        }

        /// <summary>
        /// The distinct values of the key over the items.
        /// </summary>
        public static IEnumerable<TKey> Distinct<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
        {
            return items.Select(key).Distinct();
        }

        public static void AddIfNotContains<T>(this ICollection<T> items, T item)
        {
            if (!items.Contains(item))
                items.Add(item);
        }

        /// <summary>
        /// Puts the item at the index, taking any equal item out of the rest of the list, so the
        /// item stands in it once.
        /// </summary>
        public static void InsertAndRefresh<T>(this List<T> list, int index, T item)
        {
            list.Insert(index, item);
            for (var i = list.Count - 1; i >= 0; i--)
                if (i != index && EqualityComparer<T>.Default.Equals(list[i], item))
                    list.RemoveAt(i);
        }

        public static void RemoveIfExists<T>(this ICollection<T> items, T item)
        {
            if (items.Contains(item))
                items.Remove(item);
        }

        public static void AddOrSet<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }

        /// <summary>
        /// Adds the value to the list under the key, starting the list when there is none.
        /// </summary>
        public static void AddOrAddToList<TKey, TValue>(this IDictionary<TKey, List<TValue>> dictionary, TKey key, TValue value)
        {
            if (!dictionary.TryGetValue(key, out var list))
                dictionary.Add(key, list = new List<TValue>());
            list.Add(value);
        }

        /// <summary>
        /// The value under the key, or default when there is none.
        /// </summary>
        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }

        /// <summary>
        /// Removes the first entry that holds the value; tells whether one was found.
        /// </summary>
        public static bool RemoveFirstValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TValue value)
        {
            foreach (var pair in dictionary)
            {
                if (EqualityComparer<TValue>.Default.Equals(pair.Value, value))
                    return dictionary.Remove(pair.Key);
            }
            return false;
        }
    }
}
