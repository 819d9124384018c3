using System;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
    /// <summary>
    /// A failure while building the statistics of a hand, carrying the hand.
    /// </summary>
    public class HandHandlingException : Exception
    {
        public readonly Hand Hand;

        public HandHandlingException(Hand hand, Exception innerException)
            : base($"Error handling hand #{hand?.GameNumber} ({hand?.Room})", innerException)
        {
            Hand = hand;
        }
    }
}
