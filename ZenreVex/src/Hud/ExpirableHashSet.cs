using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Hud
{
    /// <summary>
    /// A set that forgets each item once it has been in it longer than the lifetime. Not
    /// thread-safe: callers lock.
    /// </summary>
    public class ExpirableHashSet<T>
    {
        private readonly Dictionary<T, DateTime> _addedAt = new Dictionary<T, DateTime>();
        private readonly TimeSpan _lifetime;

        public ExpirableHashSet(TimeSpan lifetime)
        {
            _lifetime = lifetime;
        }

        /// <summary>
        /// Adds the item, or starts its lifetime again when it is there.
        /// </summary>
        public void AddExpirable(T item)
        {
            RemoveExpired();
            _addedAt[item] = DateTime.Now;
        }

        public bool Contains(T item)
        {
            RemoveExpired();
            return _addedAt.ContainsKey(item);
        }

        private void RemoveExpired()
        {
            var now = DateTime.Now;
            foreach (var item in _addedAt.Where(x => now - x.Value > _lifetime).Select(x => x.Key).ToList())
                _addedAt.Remove(item);
        }
    }
}
