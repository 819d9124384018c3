namespace ZenreVex.Poker
{
    /// <summary>
    /// Clubs is 0 and Spades is 3. Reordering the names changes every suit's number.
    /// </summary>
    public enum Suits
    {
        Clubs,
        Diamonds,
        Hearts,
        Spades
    }
}
