namespace ZenreVex.Hud
{
    /// <summary>
    /// The user's nickname at the tables of one room.
    /// </summary>
    public interface IHeronameProvider
    {
        /// <summary>
        /// Null while it is not known.
        /// </summary>
        string GetHeroname();
    }
}
