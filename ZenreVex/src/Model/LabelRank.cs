namespace ZenreVex.Model
{
    /// <summary>
    /// Card ranks by name; each value is the number Card.Rank holds for that rank.
    /// </summary>
    public enum LabelRank
    {
        _2 = 2,
        _3 = 3,
        _4 = 4,
        _5 = 5,
        _8 = 8,
        _9 = 9,
        T = 10,
        J = 11,
        Q = 12,
        K = 13,
        A = 14
    }
}
