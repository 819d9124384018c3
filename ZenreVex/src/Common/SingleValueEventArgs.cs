using System;

namespace ZenreVex.Common
{
    /// <summary>
    /// Event arguments that carry a single value.
    /// </summary>
    public class SingleValueEventArgs<T> : EventArgs
    {
        public SingleValueEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
