namespace ZenreVex.Common
{
    /// <summary>
    /// Which edges of a cell border are drawn. Outer is the default.
    /// </summary>
    public enum BorderTypes
    {
        Outer,
        Inner,
        All,
        NoBoder,
        TopOnly,
        BottomOnly,
        LeftOnly,
        RightOnly
    }
}
