/*
 * Values start at 1, so a zero value matches no game.
 */
namespace ZenreVex.Poker
{
    public enum GameNames
    {
        Holdem = 1,
        Omaha = 2
    }
}
