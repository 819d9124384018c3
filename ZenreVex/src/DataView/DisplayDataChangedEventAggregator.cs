/*
 * Routes display-data updates by player. Subscribers register an action for one player under the
 * DisplayData data set, and Publish sends each update to the subscribers of the player that update
 * carries.
 */
using System;
using Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class DisplayDataChangedEventAggregator : PlayerDataEventAggregator<PlayerDynamicDisplayData>
    {
        public void Subscribe(NicknameRoom player, Action<PlayerDynamicDisplayData> action)
        {
            Subscribe((int)DataSetType.DisplayData, player, null, action);
        }

        public void Publish(PlayerDynamicDisplayData playerDynamicDisplayData)
        {
            OnDataChanged(playerDynamicDisplayData.Player, (int)DataSetType.DisplayData, null,
                playerDynamicDisplayData);
        }
    }
}
