namespace ZenreVex.DataView
{
    /// <summary>
    /// The hands the user marked in the hand lists; the application registers it at start.
    /// </summary>
    public interface IMarkedHandsProvider
    {
    }
}
