namespace ZenreVex.Model
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class FilterGroupProxyProvider
    {
    }
}
