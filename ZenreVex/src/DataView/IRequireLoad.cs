namespace ZenreVex.DataView
{
    /// <summary>
    /// A view model whose data is loaded only when its view is first shown.
    /// </summary>
    public interface IRequireLoad
    {
        void Load();
    }
}
