using System.Collections.Generic;

namespace ZenreVex.Database
{
    /// <summary>
    /// A set of game numbers that knows its smallest one.
    /// </summary>
    public class HashNumbers
    {
        private readonly HashSet<long> _numbers = new HashSet<long>();

        /// <summary>
        /// The smallest number held; long.MaxValue while the set is empty.
        /// </summary>
        public long MinValue { get; private set; } = long.MaxValue;

        public bool Contains(long number)
        {
            return _numbers.Contains(number);
        }

        public void Add(long number)
        {
            _numbers.Add(number);
            if (number < MinValue)
                MinValue = number;
        }
    }
}
