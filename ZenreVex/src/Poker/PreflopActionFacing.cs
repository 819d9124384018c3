/*
 * Preflop situations valued 0 to 9 by declaration order, with Other last.
 */
namespace ZenreVex.Poker
{
    public enum PreflopActionFacing
    {
        Unopened,
        OneLimper,
        TwoOrMoreLimpers,
        AllFoldedToBB,
        BlindPostersOutOfQueue,
        OneRaise,
        RaiseAndOneCall,
        RaiseAndTwoOrMoreCalls,
        TwoRaises,
        Other
    }
}
