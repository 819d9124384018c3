/*
 * Flop player counts from None (0) to FourOrMore (3).
 */
namespace ZenreVex.Poker
{
    public enum PlayersCountOnFlop
    {
        None,
        Two,
        Three,
        FourOrMore
    }
}
