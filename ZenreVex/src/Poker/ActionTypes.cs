/*
 * Action kinds with explicit values 0 to 5; None is 5, not 0.
 */
namespace ZenreVex.Poker
{
    public enum ActionTypes
    {
        Fold = 0,
        Call = 1,
        Raise = 2,
        Check = 3,
        Bet = 4,
        None = 5
    }
}
