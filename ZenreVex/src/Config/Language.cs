namespace ZenreVex.Config
{
    /// <summary>
    /// The languages the program is shown in.
    /// </summary>
    public enum Language
    {
        English,
        Russian
    }
}
