using System;
using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Passes data of type T on to those who subscribed to it for one player, one data set type
    /// (a DataSetType as int) and one key within it (null when the data set type has none).
    /// </summary>
    public class PlayerDataEventAggregator<T>
    {
        private readonly Dictionary<(int DataSetType, NicknameRoom Player, int? Key), List<Action<T>>> _subscribers =
            new Dictionary<(int DataSetType, NicknameRoom Player, int? Key), List<Action<T>>>();

        public void Subscribe(int dataSetType, NicknameRoom player, int? key, Action<T> action)
        {
            lock (_subscribers)
            {
                if (!_subscribers.TryGetValue((dataSetType, player, key), out var actions))
                    _subscribers.Add((dataSetType, player, key), actions = new List<Action<T>>());
                actions.Add(action);
            }
        }

        /// <summary>
        /// Calls, on the calling thread, every action subscribed to the player, data set type and
        /// key.
        /// </summary>
        protected void OnDataChanged(NicknameRoom player, int dataSetType, int? key, T data)
        {
            Action<T>[] actions;
            lock (_subscribers)
            {
                if (!_subscribers.TryGetValue((dataSetType, player, key), out var subscribed))
                    return;
                actions = subscribed.ToArray();
            }

            foreach (var action in actions)
                action(data);
        }
    }
}
