namespace ZenreVex.Analytics
{
    /// <summary>
    /// The program features that the licence turns on.
    /// </summary>
    public enum Feature
    {
        HandsCounter
    }
}
