namespace ZenreVex.Poker
{
    /// <summary>
    /// The betting rounds. The numbers are stored in hand data, and the side software sends the
    /// dealt street as its number less 2, so they stay as they are.
    /// </summary>
    public enum Streets
    {
        Preflop = 0,
        Flop = 3,
        Turn = 4,
        River = 5
    }
}
