using System;
using System.Collections.Generic;
using Common;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Side software may send actions and deals of a hand before the hand's StartHand. They are
    /// held back until the StartHand comes and then given with it.
    /// </summary>
    public static class EarlyActionsManager
    {
        /// <summary>
        /// Started hands are remembered this long; a message of a hand started longer ago counts as
        /// early again.
        /// </summary>
        private static readonly TimeSpan StartedHandsLifetime = TimeSpan.FromHours(1);

        private static readonly object Locker = new object();
        private static readonly ExpirableHashSet<long> StartedHands = new ExpirableHashSet<long>(StartedHandsLifetime);
        private static readonly Dictionary<long, List<IDynamicMessageData>> HeldMessages = new Dictionary<long, List<IDynamicMessageData>>();

        /// <summary>
        /// False for a message whose StartHand has not come yet: it is held back. True for a
        /// StartHand, with the messages held back for its hand (given its table window) or null,
        /// and for a message of a started hand, with null.
        /// </summary>
        public static bool OnMessageReceived(IDynamicMessageData message, out List<IDynamicMessageData> earlyActions)
        {
            lock (Locker)
            {
                earlyActions = null;

                if (message.Type == DynamicMessageTypes.StartHand)
                {
                    StartedHands.AddExpirable(message.GameNumber);
                    if (HeldMessages.TryGetValue(message.GameNumber, out earlyActions))
                    {
                        HeldMessages.Remove(message.GameNumber);
                        earlyActions.ForEach(x => x.TableHwnd = message.TableHwnd);
                    }
                    return true;
                }

                if (StartedHands.Contains(message.GameNumber))
                    return true;

                HeldMessages.AddOrAddToList(message.GameNumber, message);
                return false;
            }
        }
    }
}
