namespace ZenreVex.Import
{
    /// <summary>
    /// The hands of the tables the HUD is on. ImportModule registers it; nothing calls it yet.
    /// </summary>
    public interface IHandsOnTableProvider
    {
    }
}
