namespace ZenreVex.Config
{
    /// <summary>
    /// The languages the user can choose for the program instead of the system's.
    /// </summary>
    public enum Languages
    {
        Eng,
        Rus
    }
}
