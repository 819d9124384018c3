/*
 * Key pairing an action type with a hand stage.
 */
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    public struct BetSizingOptionKey
    {
        public ActionTypes ActionType;
        public HandStage  HandStage;
    }
}
